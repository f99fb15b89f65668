/*
 * Level marker that shows one of three materials, collected, current or unavailable; Awake sets
 * unavailable so the marker shows that until Levels.Start sets its real state.
 */
using UnityEngine;

public class ScenarioLevel : MonoBehaviour {

    public Material colectedMaterial;
    public Material currentMaterial;
    public Material unavailableMaterial;

    void Awake() {
        GetComponent<Renderer>().sharedMaterial = unavailableMaterial;
    }

    public void updateToColected() {
        GetComponent<Renderer>().sharedMaterial = colectedMaterial;
    }

    public void updateToCurrent() {
        GetComponent<Renderer>().sharedMaterial = currentMaterial;
    }

    public void updateToUnavailable() {
        GetComponent<Renderer>().sharedMaterial = unavailableMaterial;
    }


}
