//Petition that ask for Catch green balls.
[System.Serializable]
public class ScenarioEventColectGreenMarbles : AbstractScenarioEvent{
	
	//total number of this event that are needed
	private int _totalNumber;
	
	private int _currentNumber;
	
	/// <summary>
	/// The current count starts at the field default of zero until setCurrentNumber assigns another
	/// value.
	/// </summary>
	public ScenarioEventColectGreenMarbles(bool completed, int totalNumber): base(completed){
		_totalNumber = totalNumber;
	}
	
	
	public override string getDescription ()
	{
		if (isCompleted ()) {
			return "Collect "+ getTotalNumber() + " green marbles.";
		} 
		else {
			int left = getTotalNumber() - getCurrentNumber();
			
			return "Collect "+ getTotalNumber() + " green marbles.\n" +  left + " left";
		}
	}
	
	public override void updateEvent ()
	{
		int greenMarbles = GameSummary.getGreenMarbles ();
		// Adds this game's green count to the running total instead of replacing it, so progress
		// carries across games.
		setCurrentNumber (getCurrentNumber () + greenMarbles); 
		
		// Reaching or passing the target completes the event. With target 800, a total of 790 plus
		// 15 gives 805 and sets completed.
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
