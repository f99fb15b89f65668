/*
 * Returns the current frame's touches from Unity's Input as a new list.
 */
using UnityEngine;
using System.Collections.Generic;

public class InputHelper : MonoBehaviour {
	private static TouchCreator lastFakeTouch;

	public static List<Touch> GetTouches(){
		List<Touch> touches = new List<Touch> ();
		touches.AddRange (Input.touches);
		return touches;
	}
}
