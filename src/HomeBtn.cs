/*
 * Acts as a pressable button that swaps between downBtn and upBtn. A click released over it calls
 * AdMobManager.showEndOfGameAddIfLoaded and then loads HomeScene, and setActive shows or hides the
 * whole GameObject.
 */
using UnityEngine;

public class HomeBtn : MonoBehaviour {

	public Material downBtn;
	public Material upBtn;

	void Start () {
		GetComponent<Renderer>().sharedMaterial = upBtn;
	}

	void Update () {
	}

	void OnMouseDown() {
		GetComponent<Renderer>().sharedMaterial = downBtn;
	}

	void OnMouseUp() {
		GetComponent<Renderer>().sharedMaterial = upBtn;
	}

	void OnMouseExit() {
		GetComponent<Renderer>().sharedMaterial = upBtn;
	}
	
	void OnMouseUpAsButton() {		
		AdMobManager.showEndOfGameAddIfLoaded();
		Application.LoadLevel("HomeScene");
	}

	public void setActive(bool active) {
		gameObject.SetActive(active);
	}
}
