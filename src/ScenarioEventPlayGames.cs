/// <summary>
/// Counts played games: each updateEvent call adds one, whatever the game's results, and the event
/// completes when the count reaches the target.
/// </summary>
[System.Serializable]
public class ScenarioEventPlayGames : AbstractScenarioEvent{
	
	//total number of this event that are needed
	private int _totalNumber;
	
	private int _currentNumber;
	
	public ScenarioEventPlayGames(bool completed, int totalNumber): base(completed){
		_totalNumber = totalNumber;
	}
	
	
	public override string getDescription ()
	{
		if (isCompleted ()) {
			return "Play "+ getTotalNumber() + " games.";
		} 
		else {
			int left = getTotalNumber() - getCurrentNumber();
			
			return "Play "+ getTotalNumber() + " games.\n" +  left + " left";
		}
		
	}
	
	public override void updateEvent ()
	{
		// With target 3, the third call raises the count to 3 and completes the event. Later calls
		// keep counting.
		setCurrentNumber (getCurrentNumber () + 1);

		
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
