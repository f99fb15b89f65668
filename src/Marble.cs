using UnityEngine;

/// <summary>
/// One marble of the board. Its cell is a column 0-4 and a row 0-14; cells are 2 world units
/// apart, the column along x and the row along z. A new marble is DROP and comes in from outside
/// the board on its side of the middle row; it turns HOLD once it reaches its cell.
/// </summary>
public class Marble : MonoBehaviour {

	private const float CELL_SIZE = 2.0f;
	private const float MOVE_SPEED = 20.0f;

	public enum MarbleState {HOLD, DROP, DESTROY}

	public enum MarbleColor {RED, GREEN, BLUE, YELLOW}

	private MarbleState marbleState = MarbleState.DROP;
	private MarbleColor marbleColor;
	private int tablePositionX;
	private int tablePositionY;
	private bool placed = false;

	public static MarbleColor GetRandomColor() {
		return (MarbleColor)Random.Range(0, 4);
	}

	void Update () {
		// A resting marble under the finger follows the finger, not its cell.
		if (marbleState == MarbleState.HOLD && SelectedMarbles.selectedMarbles.Contains(this)) {
			return;
		}
		Vector3 cellPosition = getCellPosition(tablePositionX, tablePositionY);
		transform.position = Vector3.MoveTowards(transform.position, cellPosition, MOVE_SPEED * Time.deltaTime);
		if (marbleState == MarbleState.DROP && transform.position == cellPosition) {
			marbleState = MarbleState.HOLD;
		}
	}

	void OnMouseDown () {
		if (GameSummary.isActive()) {
			return;
		}
		SelectedMarbles.addMainSelectedMarble(this);
		SelectedMarbles.addSelectedMarbles(MarblesCreator.findSelectedMarbles(tablePositionX, tablePositionY));
	}

	/// <summary>
	/// The world position of a cell; arrows beside the board use it too.
	/// </summary>
	public static Vector3 getCellPosition(int x, int y) {
		return new Vector3(x * CELL_SIZE, 0, y * CELL_SIZE);
	}

	public void setTablePosition(int x, int y) {
		tablePositionX = x;
		tablePositionY = y;
		if (!placed) {
			// Just outside the board, beyond the first or the last row.
			int startRow = y > 7 ? MarblesCreator.NUMBER_OF_ROWS : -1;
			transform.position = getCellPosition(x, startRow);
			placed = true;
		}
	}

	public int getTablePositionX() {
		return tablePositionX;
	}

	public int getTablePositionY() {
		return tablePositionY;
	}

	public void forceUpdateTablePosition() {
		transform.position = getCellPosition(tablePositionX, tablePositionY);
	}

	public Vector3 getVectorPosition() {
		return transform.position;
	}

	/// <summary>
	/// True when this marble is nearer its cell than the other marble is to its own.
	/// </summary>
	public bool isDropFirst(Marble other) {
		float distance = Vector3.Distance(transform.position, getCellPosition(tablePositionX, tablePositionY));
		float otherDistance = Vector3.Distance(other.transform.position, getCellPosition(other.tablePositionX, other.tablePositionY));
		return distance < otherDistance;
	}

	public MarbleState getMarbleState() {
		return marbleState;
	}

	/// <summary>
	/// A destroyed marble leaves two stars where it is, and its object goes.
	/// </summary>
	public void setMarbleState(MarbleState state) {
		marbleState = state;
		if (state == MarbleState.DESTROY) {
			MatchUIHandler.destroyMarble(transform.position);
			Destroy(gameObject);
		}
	}

	public MarbleColor getMarbleColor() {
		return marbleColor;
	}

	public void setMarbleColor(MarbleColor color) {
		marbleColor = color;
		MarblesCreator creator = MarblesCreator.singleton;
		Material[] materials = {creator.redMaterial, creator.greenMaterial, creator.blueMaterial, creator.yellowMaterial};
		GetComponent<Renderer>().sharedMaterial = materials[(int)color];
	}
}
