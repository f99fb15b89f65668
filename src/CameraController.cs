using UnityEngine;

/// <summary>
/// Both Unity callbacks are empty, so this component has no effect on the camera.
/// </summary>
public class CameraController : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}

	private void LateUpdate(){
	}

}
