//Abstract Superclass for all the Scenario Events
[System.Serializable]
public abstract class AbstractScenarioEvent{

	//If the Event has been complete or not
	private bool _completed;

	//Methods
	public abstract string getDescription();
	/// <summary>
	/// Called once per finished game to fold that game's result into the progress.
	/// </summary>
	public abstract void updateEvent();
	public abstract int getCurrentNumber();
	public abstract void setCurrentNumber(int currentNumber);

	/// <summary>
	/// Subclasses keep their own current and total counts; only the completed flag lives here.
	/// </summary>
	public AbstractScenarioEvent(bool completed){
		setCompleted (completed);
	}


	public bool isCompleted(){
		return _completed;
	}


	/// <summary>
	/// Nothing in the subclasses ever sets this back to false.
	/// </summary>
	public void setCompleted(bool completed){
		_completed = completed;
	}


}
