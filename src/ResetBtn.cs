/*
 * Restart button with the same pressed and raised materials as the other buttons; a click clears
 * the game summary and reloads the scene that is open now.
 */
using UnityEngine;

public class ResetBtn : MonoBehaviour {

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

    void OnMouseUpAsButton() {
        // The summary is cleared before the reload so the restarted scene begins with no points
        // from the last game.
        GameSummary.resetSummary();
        Application.LoadLevel(Application.loadedLevelName);
    }

    /// <summary>
    /// Lets other code hide or show the whole button object.
    /// </summary>
    public void setActive(bool active) {
        this.gameObject.SetActive(active);
    }
}
