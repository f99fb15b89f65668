/*
 * Acts as a pressable button. The renderer shows downBtn while pressed and upBtn otherwise, and a
 * click released over it calls Highscores.ShowPrevHighscores.
 */
using UnityEngine;

public class BestScoresPrevBtn : MonoBehaviour {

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
		Highscores.ShowPrevHighscores();
	}
}
