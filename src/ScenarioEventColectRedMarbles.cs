//Petition that ask for Catch Red balls.
[System.Serializable]
public class ScenarioEventColectRedMarbles : AbstractScenarioEvent{
	
	//total number of this event that are needed
	private int _totalNumber;
	
	private int _currentNumber;
	
	public ScenarioEventColectRedMarbles(bool completed, int totalNumber): base(completed){
		_totalNumber = totalNumber;
	}
	
	
	public override string getDescription ()
	{
		if (isCompleted ()) {
			return "Collect "+ getTotalNumber() + " red marbles.";
		} 
		else {
			// With target 20 and 14 collected so far, the pending text reads "6 left".
			int left = getTotalNumber() - getCurrentNumber();
			
			return "Collect "+ getTotalNumber() + " red marbles.\n" +  left + " left";
		}
	}
	
	public override void updateEvent ()
	{
		int redMarbles = GameSummary.getRedMarbles ();
		// The running total grows by each game's red count. For example, 14 plus 8 gives 22 and
		// meets a target of 20.
		setCurrentNumber (getCurrentNumber () + redMarbles); 
		
		// The test uses >=, so overshooting the target still completes the event.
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
