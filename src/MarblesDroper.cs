/*
 * Runs two coroutines that tick every 0.25 seconds while the game is not over. One grows the
 * progress bar; the other counts time and drops new marbles with extras once the current interval
 * has passed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MarblesDroper : MonoBehaviour {

	private const float MINI_SLEEP_TIME= 0.25f;
	
	private float dropMarblesSecondsPast = 0;
	private float dropMarblesAfterSeconds = 10;

	void Start () {
		StartCoroutine("updateProgressWorker");
		StartCoroutine("dropMarblesWorker");
	}

	private IEnumerator updateProgressWorker() {
		while(true) {
			yield return new WaitForSeconds(MINI_SLEEP_TIME);
			if(!GameSummary.isEndOfGame()) {
				Progressbar.addTime();
			}
		}
	}

	private IEnumerator dropMarblesWorker() {
		while(true) {
			yield return new WaitForSeconds(MINI_SLEEP_TIME);
			if(!GameSummary.isEndOfGame()) {
				dropMarblesSecondsPast += MINI_SLEEP_TIME;
				// The interval starts at 10 s and shrinks after each drop: by 0.5 while above 5,
				// then by 0.25 while above 2, and it settles at 2. Because the test is strict, the
				// first drop comes after 10.25 s.
				if (dropMarblesSecondsPast > dropMarblesAfterSeconds) {
					if (dropMarblesAfterSeconds > 5) {
						dropMarblesAfterSeconds -= 0.5f;
					} else if (dropMarblesAfterSeconds > 2) {
						dropMarblesAfterSeconds -= MINI_SLEEP_TIME;
					}
					dropMarblesSecondsPast = 0;
					bool dropExtraMarbles = true;
					MarblesCreator.findMarblesToDropAndAdd(dropExtraMarbles);
				}
			}
		}
	}

}
