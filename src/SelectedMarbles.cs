/*
 * Holds the selection as a static main marble plus a list of selected marbles, with four arrows
 * that are created once and then moved, shown or hidden. Both add methods redraw the arrows, which
 * reads the main marble, so the main marble must be set before the list is added to.
 * clearSelectedMarbles empties both and hides every arrow.
 */
using UnityEngine;
using System.Collections.Generic;

public class SelectedMarbles : MonoBehaviour {

	public static Marble mainSelectedMarble;
	public static List<Marble> selectedMarbles;
	private static SelectedMarbles singleton;

	private MarbleArrow upMarbleArrow;
	private MarbleArrow leftMarbleArrow;
	private MarbleArrow rightMarbleArrow;
	private MarbleArrow downMarbleArrow;

	private bool arrowsCreated;

	// Use this for initialization
	void Awake () {
		selectedMarbles = new List<Marble>();
		singleton = this;
		arrowsCreated = false;
	}
	
	// Update is called once per frame
	void Update () {
	}

	/// <summary>
	/// Goes through MarblesCreator.singleton, so MarblesCreator's Awake must have run before the
	/// first selection or clear.
	/// </summary>
	private void checkArrowsExistance() {		
		if(!arrowsCreated) {
			// The left and right arrows sit in row 7 just past the board edges, at x = 5 and x =
			// -1; the up and down arrows get their real cells in refreshAndShowArrows.
			leftMarbleArrow = MarblesCreator.singleton.addNewMarbleArrow(5, 7, MarbleArrow.MarbleArrowType.LEFT);
			rightMarbleArrow = MarblesCreator.singleton.addNewMarbleArrow(-1, 7, MarbleArrow.MarbleArrowType.RIGHT);
			upMarbleArrow = MarblesCreator.singleton.addNewMarbleArrow(0, 0, MarbleArrow.MarbleArrowType.UP);
			downMarbleArrow = MarblesCreator.singleton.addNewMarbleArrow(0, 0, MarbleArrow.MarbleArrowType.DOWN);
			arrowsCreated = true;
		}
	}
	
	public static void addMainSelectedMarble(Marble marble) {
		mainSelectedMarble = marble;

		singleton.refreshAndShowArrows();       
	}

	public static void addSelectedMarbles(List<Marble> marbles) {
		// Adds without clearing, so repeated calls keep earlier marbles and may hold the same
		// marble twice.
		selectedMarbles.AddRange(marbles);
		singleton.refreshAndShowArrows();       
	}
	
	public static Marble[] getSelectedMarbles() {
		Marble[] marbles = selectedMarbles.ToArray();
		return marbles;
	}
	public static Marble getMainSelectedMarble() {
		return mainSelectedMarble;
	}
    
	public static void clearSelectedMarbles() {
		selectedMarbles.Clear ();
		mainSelectedMarble = null;

		singleton.checkArrowsExistance();
		singleton.upMarbleArrow.hide();
		singleton.leftMarbleArrow.hide();
		singleton.rightMarbleArrow.hide();
		singleton.downMarbleArrow.hide();
	}   
	
	public static bool isEmpty() {
		return selectedMarbles.Count == 0;
	}

	private void refreshAndShowArrows() {		
		checkArrowsExistance();
		
		bool upBorder = false;
		bool rightBorder = true;

		bool downBorder = false;
		bool leftBorder = true;

		// upMarbleY and downMarbleY start at the main marble's row and widen to the lowest and
		// highest rows of HOLD selected marbles in its column.
		int marbleX = mainSelectedMarble.getTablePositionX();
		int upMarbleY = mainSelectedMarble.getTablePositionY();
		int downMarbleY = mainSelectedMarble.getTablePositionY();

		Marble[] marbles = SelectedMarbles.getSelectedMarbles();		
		foreach(Marble marble in marbles) {
			if(marble.getMarbleState() == Marble.MarbleState.HOLD &&
			   marble.getTablePositionX() == marbleX) {
				
				if(marble.getTablePositionY() < upMarbleY) {
					upMarbleY = marble.getTablePositionY();
				}
				if(marble.getTablePositionY() > downMarbleY) {
					downMarbleY = marble.getTablePositionY();
				}

				// The flags work as follows: downBorder is set by a marble in row 14 and upBorder
				// by one in row 0. leftBorder is cleared by any marble with y < 7, and rightBorder
				// by any with y > 7.
				if(marble.getTablePositionY() == 14) {
					downBorder = true;
				}
				if(marble.getMarbleState() == Marble.MarbleState.HOLD &&
				   marble.getTablePositionY() < 7) {
					leftBorder = false;
				}
				
				if(marble.getTablePositionY() == 0) {
					upBorder = true;
				}
				if(marble.getMarbleState() == Marble.MarbleState.HOLD &&
				   marble.getTablePositionY() > 7) {
					rightBorder = false;
				}
			}       	
		}
		
		// The left and right arrows are shown on every refresh, whatever the flags are.
		leftMarbleArrow.show();
		rightMarbleArrow.show ();
		
        
		// The up arrow goes one row before the lowest selected row, only when no selected marble
		// is in row 0 and at least one lies past row 7. For example, a main marble at row 7 with
		// selected rows 6 to 9 puts it at row 5.
		if(!upBorder && !rightBorder) {
			upMarbleArrow.setTablePosition(marbleX, upMarbleY - 1);
			upMarbleArrow.show();
		} else {
			upMarbleArrow.hide();
		}

		// The down arrow goes one row past the highest selected row, only when none is in row 14
		// and at least one lies before row 7; the same example puts it at row 10.
		if(!downBorder && !leftBorder) {
			downMarbleArrow.setTablePosition(marbleX, downMarbleY + 1);
			downMarbleArrow.show();
		} else {
			downMarbleArrow.hide();
		}
	}
}
