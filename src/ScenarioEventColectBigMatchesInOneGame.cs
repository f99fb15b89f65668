/// <summary>
/// Tracks the best big-match count reached in a single game, read from GameSummary.getBigMatch, and
/// marks the event completed once that best reaches the target. While the event is pending, its
/// description shows that best rather than a remaining count.
/// </summary>
[System.Serializable]
public class ScenarioEventColectBigMatchesInOneGame : AbstractScenarioEvent{

	//total number of this event that are needed
	private int _totalNumber;

	private int _currentNumber;

	public ScenarioEventColectBigMatchesInOneGame(bool completed, int totalNumber): base(completed){
		_totalNumber = totalNumber;
	}


	public override string getDescription ()
	{
		if (isCompleted ()) {
			return "Collect "+ getTotalNumber() + " big matches in one game.";
		} 
		else {
			return "Collect "+ getTotalNumber() + " big matches in one game.\n" + getCurrentNumber() + " best";
		}
	}

	public override void updateEvent ()
	{
		int matchesInOneGame = GameSummary.getBigMatch();

		// Only a new best is stored, so a weaker game never lowers the record. With target 3, a
		// stored best of 2 and a game of 3, the best becomes 3 and the event completes.
		if (matchesInOneGame > getCurrentNumber () ) {
			setCurrentNumber (matchesInOneGame);

			if(matchesInOneGame >= getTotalNumber ()){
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
