/*
 * Keeps static tallies of points, matches and marble colours and shows them on a summary panel
 * that slides into view. A single instance registers itself in Awake and starts hidden; the static
 * show methods route through it, so they need that Awake to have run. Showing fills the text
 * meshes, moves the panel to x 20 and lets Update glide it to x 0. Hiding glides it to x -20 and
 * deactivates it on arrival. The end-of-game summary also updates the AllTime records and sets a
 * flag that blocks later show or hide calls.
 */
using UnityEngine;

public class GameSummary : MonoBehaviour {
	/// <summary>
	/// World units per second for the slide, so covering the 20-unit distance takes one second.
	/// </summary>
	private const float SHOW_HIDE_SPEED = 20.0f;
	static private int _points = 0;
	static private int _bigMatch = 0;
	static private int _blueMarbles = 0;
	static private int _greenMarbles = 0;	
	static private int _redMarbles = 0;	
	static private int _yellowMarbles = 0;
	static private int _marbles = 0;
	static private GameSummary singleton = null;

	public ResetBtn resetButton;
	public HomeBtn homeButton;
	public TextMesh bestScoreTextMesh;
	public TextMesh summaryTotalScoreTextMesh;
	public TextMesh summaryBigMatchesTextMesh;
	public TextMesh summaryTotalMarblesTextMesh;
	public TextMesh summaryBlueMarblesTextMesh;
	public TextMesh summaryGreenMarblesTextMesh;
	public TextMesh summaryRedMarblesTextMesh;
	public TextMesh summaryYellowMarblesTextMesh;
	private Transform summaryTransform;
	
	private Vector3 endMovingPosition;
	private bool showSummary, hideSummary;

	private bool endOfGame;

	public static void resetSummary(){
		GameSummary._points = 0;
		GameSummary._bigMatch = 0;
		GameSummary._blueMarbles = 0;
		GameSummary._greenMarbles = 0;	
		GameSummary._redMarbles = 0;	
		GameSummary._yellowMarbles = 0;
		GameSummary._marbles = 0;
	}

	private void Awake () {
		singleton = this;
		summaryTransform = GetComponent<Transform> ();
		showSummary = false;
		hideSummary = false;
		// The panel starts hidden; Awake has still run, so the static methods have an instance to
		// use.
		gameObject.SetActive(false);
	}
	
	private void Update () {
		if (showSummary || hideSummary) {
			float speed = SHOW_HIDE_SPEED * Time.deltaTime;
			summaryTransform.position = Vector3.MoveTowards (summaryTransform.position, endMovingPosition, speed);
			// MoveTowards lands exactly on the target, so this equality check does end the slide.
			if (summaryTransform.position == endMovingPosition) {
				if(hideSummary){
					gameObject.SetActive(false);
				}
				showSummary = false;
				hideSummary = false;
			}
		}
	}

	public static bool isEndOfGame(){
		return singleton.endOfGame;
	}

	public static void showEndOfGameSummary(){
		// Guarded so the summary and the AllTime updates happen only once per end of game.
		if (!isEndOfGame ()) {
			singleton.showEndOfGameSummaryInternal();
			AllTime.updateCurrentBoxWithEndOfGameSummary ();
			AllTime.updateBestScoreWithEndOfGameSummary ();
		}
	}

	public static void showHideSummary(){
		if (!isEndOfGame ()) {
			singleton.showHideSummaryInternal();
		}
	}

	public void showHideSummaryInternal(){
		// Toggles on activeSelf; during a hide slide the object is still active, so a second call
		// hides again rather than showing.
		if (gameObject.activeSelf) {
			hideSummaryInternal();
		} else {
			showSummaryInternal();
		}
		homeButton.setActive (true);
		resetButton.setActive (true);
	}

	public void showEndOfGameSummaryInternal(){
		showSummaryInternal ();
		homeButton.setActive (true);
		// At end of game the reset button gets setActive(false) while the home button stays
		// enabled.
		resetButton.setActive (false);
		singleton.endOfGame = true;
	}
	
	public void showSummaryInternal(){
		bestScoreTextMesh.text 
		= "<color=#70297a>Best Score: " + AllTime.getBestScore() + "</color>";
		summaryTotalScoreTextMesh.text 
		= "<color=#70297a>Score: " + getPoints () + "</color>";
		summaryBigMatchesTextMesh.text 
		= "<color=#70297a>BIG Matches: " + getBigMatch () + "</color>";
		summaryTotalMarblesTextMesh.text 
		= "<color=#70297a>Total Marbles: " + getMarbles () + "</color>";
		summaryBlueMarblesTextMesh.text 
		= "<color=blue>BLUE MARBLES: " + getBlueMarbles () + "</color>";
		summaryGreenMarblesTextMesh.text 
		= "<color=green>GREEN MARBLES: " + getGreenMarbles () + "</color>";
		summaryRedMarblesTextMesh.text 
		= "<color=red>RED MARBLES: " + getRedMarbles () + "</color>";
		summaryYellowMarblesTextMesh.text 
		= "<color=yellow>YELLOW MARBLES: " + getYellowMarbles () + "</color>";

		// The panel slides in from x 20 to x 0, keeping its y and z.
		endMovingPosition = new Vector3 (0, summaryTransform.position.y, summaryTransform.position.z);
		Vector3 newPosition = new Vector3 (20.0f, summaryTransform.position.y, summaryTransform.position.z);
		summaryTransform.position = newPosition;

		showSummary = true;
		gameObject.SetActive(true);
	}

	public void hideSummaryInternal(){
		// The panel slides out to x -20; Update deactivates the object when it arrives.
		endMovingPosition = new Vector3 (-20.0f, summaryTransform.position.y, summaryTransform.position.z);
		hideSummary = true;
	}

	public static bool isActive(){
		return singleton.gameObject.activeSelf;
	}

	public static void addBigMatch(int count){
		_bigMatch += count;
	}

	public static void addBlueMarbles(int count){
		_blueMarbles += count;
	}

	public static void addGreenMarbles(int count){
		_greenMarbles += count;
	}

	public static void addMarbles(int count){
		_marbles += count;
	}

	public static void addPoints(int count){
		_points += count;
	}

	public static void addRedMarbles(int count){
		_redMarbles += count;
	}

	public static void addYellowMarbles(int count){
		_yellowMarbles += count;
	}

	public static int getBigMatch(){
		return _bigMatch;
	}
	
	public static int getBlueMarbles(){
		return _blueMarbles;
	}
	
	public static int getGreenMarbles(){
		return _greenMarbles;
	}
	
	public static int getMarbles(){
		return _marbles;
	}
	
	public static int getPoints(){
		return _points;
	}
	
	public static int getRedMarbles () {
		return _redMarbles;
	}

	public static int getYellowMarbles () {
		return _yellowMarbles;
	}
}
