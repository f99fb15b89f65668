/*
 * Starts the background music once per run: the first Awake keeps this object across scenes and,
 * after a one-second wait, plays the attached AudioSource with a further one-second delay.
 */
using UnityEngine;
using System.Collections;

public class AllTimeSound : MonoBehaviour {
    #region Singleton
    private static AllTimeSound instance;

    private void Awake() {
        instance = this;

        if (!firstTimeLoaded) {
            firstTimeLoaded = true;
            StartCoroutine(prepareBackgroundMusic());
            DontDestroyOnLoad(transform.gameObject);
        }
    }
    #endregion

    private static bool firstTimeLoaded = false;

    IEnumerator prepareBackgroundMusic() {
        yield return new WaitForSeconds(1f);

        AudioSource audio = GetComponent<AudioSource>();
        float secondsDelay = 1;
        audio.PlayDelayed(secondsDelay);
    }

}
