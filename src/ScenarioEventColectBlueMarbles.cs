//Petition that ask for Catch Blue balls.
[System.Serializable]
public class ScenarioEventColectBlueMarbles : AbstractScenarioEvent{
	
	//total number of this event that are needed
	private int _totalNumber;
	
	private int _currentNumber;
	
	public ScenarioEventColectBlueMarbles(bool completed, int totalNumber): base(completed){
		_totalNumber = totalNumber;
	}
	
	
	public override string getDescription ()
	{
		if (isCompleted ()) {
			return "Collect "+ getTotalNumber() + " blue marbles.";
		} 
		else {
			// Remaining amount for the pending text. With target 300 and 120 collected, this shows
			// 180 left.
			int left = getTotalNumber() - getCurrentNumber();

			return "Collect "+ getTotalNumber() + " blue marbles.\n" +  left + " left";
		}
	}
	
	public override void updateEvent ()
	{
		int blueMarbles = GameSummary.getBlueMarbles ();
		// Progress is cumulative: each call adds the latest game summary's blue count, so two
		// calls for the same game would count it twice.
		setCurrentNumber (getCurrentNumber () + blueMarbles); 
		
		// This method only ever sets completed to true and never clears it.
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
