/// <summary>
/// Keeps the highest marble count seen in any one game, read from GameSummary.getMarbles on each
/// update, and completes once that best reaches the target. Progress here is a record, not a sum.
/// </summary>
[System.Serializable]
public class ScenarioEventColectMarblesInOneGame : AbstractScenarioEvent{
	
	//total number of this event that are needed
	private int _totalNumber;
	
	private int _currentNumber;
	
	public ScenarioEventColectMarblesInOneGame(bool completed, int totalNumber): base(completed){
		_totalNumber = totalNumber;
	}
	
	
	public override string getDescription ()
	{
		if (isCompleted ()) {
			return "Collect "+ getTotalNumber() + " marbles in one game.";
		} 
		else {
			return "Collect "+ getTotalNumber() + " marbles in one game.\n" +  getCurrentNumber() + " best";
		}
	}
	
	public override void updateEvent ()
	{
		int marblesInOneGame = GameSummary.getMarbles ();
		
		// The comparison is strict, so a game that only equals the best changes nothing. With best
		// 150 and target 200, a 210-marble game sets the best to 210 and completes the event.
		if (marblesInOneGame > getCurrentNumber () ) {
			
			setCurrentNumber (marblesInOneGame);
			
			if(marblesInOneGame >= getTotalNumber ()){
				setCompleted (true);
			}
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
