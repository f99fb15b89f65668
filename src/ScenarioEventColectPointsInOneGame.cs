/// <summary>
/// Records the highest single-game score from GameSummary.getPoints and completes once that record
/// reaches the target. While pending, the description shows the record as "best".
/// </summary>
[System.Serializable]
public class ScenarioEventColectPointsInOneGame : AbstractScenarioEvent{


	//total number of this event that are needed
	private int _totalNumber;

	
	private int _currentNumber;


	public ScenarioEventColectPointsInOneGame(bool completed, int totalNumber): base(completed){
		_totalNumber = totalNumber;
	}

	
	public override string getDescription (){
		if (isCompleted ()) {
			return "Collect "+ getTotalNumber() + " points in one game.";
		} 
		else {
			return "Collect "+ getTotalNumber() + " points in one game.\n" +  getCurrentNumber() + " best";
		}


	}
	public override void updateEvent (){

		int pointsInOneGame = GameSummary.getPoints ();
		
		// Lower scores are ignored. With target 3000 and best 2500, a game of 3100 stores 3100 and
		// completes the event, while a game of 2000 leaves everything unchanged.
		if (pointsInOneGame > getCurrentNumber () ) {
			
			setCurrentNumber (pointsInOneGame);
			
			if(pointsInOneGame >= getTotalNumber ()){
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
