/*
 * Summary button that swaps between pressed and raised materials like the other buttons and, on a
 * click released over it, calls GameSummary.showHideSummary.
 */
using UnityEngine;

public class SummaryBtn : MonoBehaviour {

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
        GameSummary.showHideSummary();
    }

}
