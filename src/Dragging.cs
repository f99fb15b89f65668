/*
 * Turns touch drags into grid moves of the selected marbles. Each frame's touches come from
 * InputHelper. A touch start resets the drag, and moves made while a marble is selected go to
 * processDragging. When the touch ends without a swipe, held marbles snap back to their table
 * cells, and the selection is cleared. processDragging rebuilds the selection from the main marble
 * and locks the drag to one axis. It slides marbles visually until the accumulated distance
 * reaches a quarter of a marble, then shifts them one cell and sets swiped. After that,
 * MarblesCreator.calculateMatch runs and further moves are ignored until the touch ends.
 */
using UnityEngine;
using System.Collections.Generic;

public class Dragging : MonoBehaviour {

	private Touch initTouch, lastTouch;
	private float totalMarbleMoved;
	private bool swiped;
	/// <summary>
	/// 0 before any axis is chosen, 1 for horizontal, 2 for vertical; set by processDragging.
	/// </summary>
	private int currentMoveDirection;

	private void Awake(){
		totalMarbleMoved = 0;
	}

	private void Update(){
		List<Touch> touches = InputHelper.GetTouches();
		foreach (var t in touches) {
			if (t.phase == TouchPhase.Began) {
				initTouch = t;
				lastTouch = t;
				totalMarbleMoved = 0;
				currentMoveDirection = 0;
			} else if (t.phase == TouchPhase.Moved && !swiped && !SelectedMarbles.isEmpty()) {
				processDragging(t);
				if (swiped) {
					MarblesCreator.calculateMatch();
				}
			} else if (t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled) {
				// Without a completed swipe, marbles in HOLD are returned to their table cells,
				// undoing the visual sliding.
				if(!swiped){
					Marble[] selectedMarbles = SelectedMarbles.getSelectedMarbles();
					foreach(Marble m in selectedMarbles){
						if(m.getMarbleState() == Marble.MarbleState.HOLD){
							m.forceUpdateTablePosition();
						}
					}
				}
				SelectedMarbles.clearSelectedMarbles();
				initTouch = new Touch();
				lastTouch = new Touch();
				swiped = false;
				currentMoveDirection = 0;
			}
		}
	}

	private void processDragging(Touch t){
		Marble mainSelected = SelectedMarbles.getMainSelectedMarble();
		SelectedMarbles.clearSelectedMarbles();
		SelectedMarbles.addMainSelectedMarble(mainSelected);
		// The selection is rebuilt on every move from the main marble's cell, so it follows that
		// marble's current position.
		SelectedMarbles.addSelectedMarbles(MarblesCreator.findSelectedMarbles(SelectedMarbles.getMainSelectedMarble().getTablePositionX(),SelectedMarbles.getMainSelectedMarble().getTablePositionY()));
		float xDiff = initTouch.position.x - t.position.x;
		float yDiff = initTouch.position.y - t.position.y;
		// The axis with the larger offset from the touch start wins; for example, offsets of 30 in
		// x and 10 in y give 1, horizontal.
		int newMoveDirection = Mathf.Abs(xDiff) > Mathf.Abs(yDiff) ? 1 : 2;
		// On an axis change, marbles snap back to their cells and measuring restarts from the
		// touch start, so movement along the old axis is discarded.
		if (newMoveDirection != currentMoveDirection) {
			Marble[] selectedMarbles = SelectedMarbles.getSelectedMarbles();
			foreach (Marble marble in selectedMarbles) {
				bool needsForceUpdate;
				// On the first axis choice only HOLD marbles and DROP marbles in row 7 are reset;
				// later switches reset every selected marble.
				if(currentMoveDirection == 0){
					needsForceUpdate = marble.getMarbleState() == Marble.MarbleState.HOLD || (marble.getMarbleState() == Marble.MarbleState.DROP && marble.getTablePositionY()==7);
				} else {
					needsForceUpdate = true;
				}
				if (needsForceUpdate) {
					marble.forceUpdateTablePosition();
					if (marble.getMarbleState() == Marble.MarbleState.DROP) {
						marble.setMarbleState(Marble.MarbleState.HOLD);
					}
				}
			}
			lastTouch = initTouch;
			totalMarbleMoved = 0;
			currentMoveDirection = newMoveDirection;
		}
		bool isHorizontal = currentMoveDirection == 1;
		float xDistance = lastTouch.position.x - t.position.x;
		float yDistance = lastTouch.position.y - t.position.y;
		float distance;
		if (isHorizontal) {
			// Screen pixels are divided by 50 to get world units; a 30-pixel move gives 0.6.
			distance = xDistance / 50.0f;
		} else {
			distance = yDistance / 50.0f;
		}
		float marbleSize = 2.0f;
		float newTotalMoved = totalMarbleMoved + distance;

		// The threshold is 0.5 units, so about 25 pixels of drag in one direction commits a
		// one-cell move.
		if (UnityEngine.Mathf.Abs(newTotalMoved) >= marbleSize/4) {
			Debug.Log ("swiped");
			Marble[] selectedMarbles = SelectedMarbles.getSelectedMarbles ();
			Marble mainMarble = SelectedMarbles.getMainSelectedMarble ();
			if (isHorizontal) {
				foreach (Marble marble in selectedMarbles) {
					// Horizontal moves only shift row 7, wrapping column 0 to 4 and column 4 to 0.
					if(marble.getTablePositionY()==7){
						if(newTotalMoved<0){
							int xChange = marble.getTablePositionX();
							if (xChange == 0) {
								xChange = 4;
							} else {
								xChange--;
							}
							marble.setTablePosition (xChange, marble.getTablePositionY ());
						} else {
							int xChange = marble.getTablePositionX();
							if (xChange == 4) {
								xChange = 0;
							} else {
								xChange++;
							}
							marble.setTablePosition (xChange, marble.getTablePositionY ());
						}
						if(marble.getMarbleState() == Marble.MarbleState.DROP){
							marble.setMarbleState(Marble.MarbleState.HOLD);
						}
					}
				}
				swiped = true;
			} else {
				// Moving toward row 0 is refused if any selected marble is already at row 0, and
				// it needs a HOLD marble above row 7; moving toward row 14 mirrors this with row
				// 14 and a HOLD marble below row 7.
				bool isInvalidDrag = false;
				bool noHoldMarble = true;
				if (newTotalMoved<0) {
					foreach (Marble marble in selectedMarbles) {
						if (marble.getTablePositionY() == 0) {
							isInvalidDrag = true;
						}
						if(marble.getMarbleState() == Marble.MarbleState.HOLD && marble.getTablePositionY() > 7){
							noHoldMarble = false;
						}
					}
				} else {
					foreach (Marble marble in selectedMarbles) {
						if (marble.getTablePositionY() == 14) {
							isInvalidDrag = true;
						}
						if(marble.getMarbleState() == Marble.MarbleState.HOLD && marble.getTablePositionY() < 7){
							noHoldMarble = false;
						}
					}
				}
				if (!isInvalidDrag && !noHoldMarble) {
					foreach (Marble marble in selectedMarbles) {
						// Only marbles in the main marble's column change row.
						if (marble.getTablePositionX () == mainMarble.getTablePositionX ()) {
							if (newTotalMoved<0) {
								marble.setTablePosition (marble.getTablePositionX (), marble.getTablePositionY () - 1);
							} else {
								marble.setTablePosition (marble.getTablePositionX (), marble.getTablePositionY () + 1);
							}
						}
					}
					swiped = true;
				}
			}
		} else {
			// Below the threshold, marbles only slide in world space: along x for row 7 when
			// horizontal, along z for the main column when vertical. The distance is accumulated
			// for the threshold check.
			Marble[] selectedMarbles = SelectedMarbles.getSelectedMarbles ();
			Marble mainMarble = SelectedMarbles.getMainSelectedMarble ();
			foreach (var marble in selectedMarbles) {
				if (isHorizontal) {
					if (marble.getTablePositionY () == 7) {
						Vector3 newPosition = marble.transform.position;
						newPosition.x += distance;
						marble.transform.position = newPosition;
					}
				} else {
					if (marble.getTablePositionX() == mainMarble.getTablePositionX()) {
						Vector3 newPosition = marble.transform.position;
						newPosition.z += distance;
						marble.transform.position = newPosition;
					}
				}
			}
			lastTouch = t;
			totalMarbleMoved += distance;
		}
	}

}
