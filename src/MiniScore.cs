/*
 * Shows a floating score label that flies from a matched marble to a target point at 15 units per
 * second and destroys itself on arrival.
 */
using UnityEngine;

public class MiniScore : MonoBehaviour {

	private const float DESTROY_SPEED = 15;
	
	private Vector3 endPosition;
	
	private int score;

	void Start () {
		GetComponent<TextMesh>().text = this.score.ToString();
	}

	void Update () {
		float speed = DESTROY_SPEED * Time.deltaTime;
		transform.position = Vector3.MoveTowards(transform.position, endPosition, speed);
		
		// MoveTowards returns the target exactly once it is within reach, so the equality test
		// ends the flight.
		if(transform.position == endPosition) {
			Destroy(gameObject);
		}
	}
	
	/// <summary>
	/// Call this right after Instantiate, because Start reads score later to set the text. The
	/// start height is fixed at y = 3.
	/// </summary>
	public void init(Vector3 startPosition, Vector3 endPosition, int score) {
		Vector3 start = new Vector3(startPosition.x, 3, startPosition.z);
		transform.position = start;
		this.endPosition = endPosition;
		this.score = score;
	}
}
