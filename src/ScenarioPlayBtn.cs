/*
 * Play button: pressed and raised materials like the other buttons, and a click released over it
 * clears the game summary, calls AdMobManager.loadEndOfGameAdd and loads the "MiniGame" scene.
 */
using UnityEngine;

public class ScenarioPlayBtn : MonoBehaviour {

    public Material downBtn;
    public Material upBtn;


    // Use this for initialization
    void Start() {
        GetComponent<Renderer>().sharedMaterial = upBtn;
    }

    // Update is called once per frame
    void Update() {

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

    /// <summary>
    /// The summary is cleared before the scene change so the new game starts from no points.
    /// </summary>
    void OnMouseUpAsButton() {
        GameSummary.resetSummary();
        AdMobManager.loadEndOfGameAdd();
        Application.LoadLevel("MiniGame");
    }
}
