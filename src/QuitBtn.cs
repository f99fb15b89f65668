/*
 * Quit button that shows the pressed material while held, the raised one on release or when the
 * pointer leaves, and quits the application on a click released over it.
 */
using UnityEngine;

public class QuitBtn : MonoBehaviour {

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
        Debug.Log("Quit APP");

        Application.Quit();
    }

}
