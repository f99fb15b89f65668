/*
 * Switches the renderer's shared material between two assigned materials to show completion,
 * starting as not completed in Awake.
 */
using UnityEngine;

public class ScenarioQuestStar : MonoBehaviour {
	
	public Material completedMaterial;
	public Material notCompletedMaterial;

	// Use this for initialization
	private void Awake () {
		GetComponent<Renderer> ().sharedMaterial = notCompletedMaterial;
	}

	public void updateStar(bool completed){
		if (completed) {
			GetComponent<Renderer> ().sharedMaterial = completedMaterial;
		} 
		else {
			GetComponent<Renderer> ().sharedMaterial = notCompletedMaterial;
		}
	}

}
