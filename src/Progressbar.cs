/*
 * Holds a static progress total from 0 to 100 and draws it as the bar's z scale, set to 100 minus
 * the total. Going above 100 clamps the total and shows the end-of-game summary.
 */
using UnityEngine;

public class Progressbar : MonoBehaviour {

	private const float DELTA_UPDATE_PROGRESSBAR = 0.25f;

	private static Transform tr;
	
	public static float totalProgress = 0;

	void Awake () {
		tr = GetComponent<Transform>();
		Progressbar.totalProgress = 0;
	}

	public static void addTime() {
		if(!GameSummary.isEndOfGame()) {
			updateProgress(DELTA_UPDATE_PROGRESSBAR);
		}
	}

	public static void decreaseTime() {
		if(!GameSummary.isEndOfGame()) {
			// A match takes off 1. With MarblesDroper adding 0.25 every 0.25 s, the total
			// otherwise grows by about 1 per second.
			updateProgress(-1);
		}
	}

	private static void updateProgress(float progress) {
		Progressbar.totalProgress += progress;
		if(Progressbar.totalProgress < 0) {
			Progressbar.totalProgress = 0;
		} else if(Progressbar.totalProgress > 100) {
			Progressbar.totalProgress = 100;
			GameSummary.showEndOfGameSummary();
		}

		Vector3 scale = tr.localScale;
		scale.z = 100 - Progressbar.totalProgress;
		tr.localScale = scale;
	}
}
