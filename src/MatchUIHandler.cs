/*
 * Spawns star effects and plays the match sound through static calls on the single instance. Each
 * star stays in createdStars until Update sees its animation end and destroys it.
 */
using UnityEngine;
using System.Collections.Generic;

public class MatchUIHandler : MonoBehaviour {

	public Star starPrefab;
	
	public static List<Star> createdStars;
	public static MatchUIHandler singleton;

	public AudioClip matchAudioClip;
	public AudioSource audio;

	void Awake () {
		singleton = this;
		createdStars = new List<Star>();
		// The AudioSource is read from the attached component here, replacing any value set in the
		// inspector.
		audio = GetComponent <AudioSource>();
	}

	void Update () {
		Star[] stars = getStars ();
		foreach(Star star in stars) {
			if(star.isAnimationEnded()) {
				createdStars.Remove (star);
				Destroy(star.gameObject);
			}
		}
	}

	public static void destroyMarble(Vector3 position) {
		Star firstStar = Instantiate(singleton.starPrefab);
		firstStar.setPosition(position);
		// Vector3 is a value type, so this shifts only the local copy, placing the second star 0.3
		// units off in x and z.
		position.x += 0.3f;
		position.z += 0.3f;
		
		Star secondStar = Instantiate(singleton.starPrefab);
		secondStar.setPosition(position);
		
		createdStars.Add(firstStar);
		createdStars.Add(secondStar);
	}

	public static Star[] getStars() {
		Star[] stars = createdStars.ToArray();
		return stars;
	}

	public static void playMatchSound() {
		// Random.Range with floats picks a volume between 0.4 and 0.5 for each play.
		float volume = Random.Range(0.4f, 0.5f);
		singleton.audio.PlayOneShot(singleton.matchAudioClip, volume);
	}
}
