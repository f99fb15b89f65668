/*
 * Turns matches into points. Each matched marble spawns a MiniScore worth 15, 25, 35 and so on,
 * rising by 10 within a session. Matches less than a second apart extend the session; once a
 * second passes without one, the session score is added to the total, shown and reset.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class ScoreHandler : MonoBehaviour {

	public TextMesh totalScoreTextMesh;
	public MiniScore miniScorePrefab;
	public static int lastPlayedTotalScore = 0;

	private int nextMiniScore;
	private int sessionScore;

	public static ScoreHandler singleton;
	/// <summary>
	/// A value of -1 means no session is pending; processNewMatch sets it to 1 second.
	/// </summary>
	private float timeLeftForNextMatch = -1;

	void Awake () {
		singleton = this;
		lastPlayedTotalScore = 0;
		sessionScore = 0;
		nextMiniScore = 15;
		totalScoreTextMesh.text = lastPlayedTotalScore.ToString();
	}

	void Update () {
		if(timeLeftForNextMatch != -1) {
			timeLeftForNextMatch -= Time.deltaTime;
			
			if(timeLeftForNextMatch < 0) {
				showAndResetSessionScore();
			}
		}
	}

	public void showAndResetSessionScore() {
		if(sessionScore != 0) {
			lastPlayedTotalScore += sessionScore;
			GameSummary.addPoints(sessionScore);
			totalScoreTextMesh.text = lastPlayedTotalScore.ToString();
			
			nextMiniScore = 15;
			sessionScore = 0;
			timeLeftForNextMatch = -1;
		}
	}

	public static void processNewMatch(List<Vector3> pointsOfMatchedMarbles) {
		singleton.processNewMatchInternal(pointsOfMatchedMarbles);
	}
	public void processNewMatchInternal(List<Vector3> pointsOfMatchedMarbles) {
		// Works on a reversed copy so the caller's list keeps its order, and the last position
		// gets the lowest value. For example, a match of three gives 35, 25 and 15 from first to
		// last position, 75 in all.
		List<Vector3> newList = new List<Vector3>(pointsOfMatchedMarbles.Count);
		pointsOfMatchedMarbles.ForEach((item) => {newList.Add(item);});
		
		newList.Reverse();
		foreach (Vector3 matchedMarblePosition in newList) {
			MiniScore miniScore = Instantiate(this.miniScorePrefab);
			miniScore.init(matchedMarblePosition, totalScoreTextMesh.transform.position, this.nextMiniScore);
			sessionScore += nextMiniScore;
			nextMiniScore += 10;
		}
		timeLeftForNextMatch = 1;
	}
}
