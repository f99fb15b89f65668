using UnityEngine;

/// <summary>
/// An arrow beside the selected marbles, showing where they can be moved.
/// </summary>
public class MarbleArrow : MonoBehaviour {

	public enum MarbleArrowType {UP, DOWN, LEFT, RIGHT}

	public void setMarbleArrowType(MarbleArrowType marbleArrowType) {
		MarblesCreator creator = MarblesCreator.singleton;
		Material[] materials = {creator.upArrowMaterial, creator.downArrowMaterial, creator.leftArrowMaterial, creator.rightArrowMaterial};
		GetComponent<Renderer>().sharedMaterial = materials[(int)marbleArrowType];
	}

	public void setTablePosition(int x, int y) {
		transform.position = Marble.getCellPosition(x, y);
	}

	public void show() {
		gameObject.SetActive(true);
	}

	public void hide() {
		gameObject.SetActive(false);
	}
}
