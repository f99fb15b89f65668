/*
 * Shows a star effect that slides 20 units along negative z from its spawn point at 18 units per
 * second, wobbling sideways. On arrival it raises a flag that MatchUIHandler uses to destroy it.
 */
using UnityEngine;

public class Star : MonoBehaviour {

	private const float DESTROY_SPEED = 18;
	
	private Vector3 endPosition;
	
	private bool _animationEnded;

	void Awake () {
		setAnimationEnded(false);
	}

	void Update () {
		if(!isAnimationEnded()) {
			float x = Random.Range(-0.25f, 0.25f);
			Vector3 currentPosition = transform.position;
			currentPosition.x += x;
			// The same random x step moves both the star and its target, so the drift never
			// changes the distance left and the flight still ends in about 1.1 seconds.
			endPosition.x += x;
			
			float speed = DESTROY_SPEED * Time.deltaTime;
			transform.position = Vector3.MoveTowards(currentPosition, endPosition, speed);
			
			if(transform.position == endPosition) {
				setAnimationEnded(true);
			}
		}
	}
	
	public void setPosition(Vector3 position) {
		// The height is fixed at y = 2, whatever the given position is.
		Vector3 start = new Vector3(position.x, 2, position.z);
		transform.position = start;
		endPosition = new Vector3(position.x, 2, position.z - 20);
	}

	public bool isAnimationEnded() {
		return _animationEnded;
	}

	public void setAnimationEnded(bool animationEnded) {
		_animationEnded = animationEnded;
	}
}
