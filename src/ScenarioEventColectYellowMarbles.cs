//Petition that ask for Catch Yellow balls.
[System.Serializable]
public class ScenarioEventColectYellowMarbles : AbstractScenarioEvent{
	
	//total number of this event that are needed
	private int _totalNumber;
	
	/// <summary>
	/// Holds the sum of yellow marbles across every updateEvent call made so far.
	/// </summary>
	private int _currentNumber;
	
	public ScenarioEventColectYellowMarbles(bool completed, int totalNumber): base(completed){
		_totalNumber = totalNumber;
	}
	
	
	public override string getDescription ()
	{
		if (isCompleted ()) {
			return "Collect "+ getTotalNumber() + " yellow marbles.";
		} 
		else {
			int left = getTotalNumber() - getCurrentNumber();
			
			return "Collect "+ getTotalNumber() + " yellow marbles.\n" +  left + " left";
		}
	}
	
	public override void updateEvent ()
	{
		int yellowMarbles = GameSummary.getYellowMarbles ();
		// Each call adds the latest game's yellow count, so progress toward a large target such as
		// 5000 builds up over many games.
		setCurrentNumber (getCurrentNumber () + yellowMarbles); 
		
		// Completion is checked after every addition and, once set, is not cleared here.
		if (getCurrentNumber () >= getTotalNumber () ) {
			setCompleted (true);
		}
	}
	
	public int getTotalNumber(){
		return _totalNumber;
	}
	
	
	public override int getCurrentNumber(){
		return _currentNumber;
	}
	
	
	public override void setCurrentNumber(int currentNumber){
		_currentNumber = currentNumber;
	}
	
}
