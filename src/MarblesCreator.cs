/*
 * Keeps the board of marbles on a grid of 5 columns and 15 rows, where row 7 is the middle row in
 * which matches are checked. findMarblesToDropAndAdd places new marbles: first in empty middle
 * cells, then as a second marble above or below, then optionally up to four more by weighted
 * column choice. Every frame calculateMatch scans row 7 for three or more adjacent held marbles of
 * one color, removes them and slides each column's neighbours into the gap. It then reports time,
 * score and summary and refills the board. All lookups go through the static createdMarbles list,
 * which Awake resets and addNewMarble appends to.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class MarblesCreator : MonoBehaviour {

	/// <summary>
	/// Columns are x from 0 to 4; the side arrows in SelectedMarbles sit at -1 and 5, just outside
	/// this range.
	/// </summary>
	public const int NUMBER_OF_COLUMNS = 5;
	
	/// <summary>
	/// Rows are y from 0 to 14, and row 7 is the middle row. Rows 0 to 6 lie on one side and 8 to
	/// 14 on the other, which the search and move helpers rely on.
	/// </summary>
	public const int NUMBER_OF_ROWS = 15;
	
	public Marble marblePrefab;
	public MarbleArrow marbleArrowPrefab;

	public Material redMaterial;
	public Material greenMaterial;
	public Material blueMaterial;
	public Material yellowMaterial;

	public Material downArrowMaterial;
	public Material leftArrowMaterial;
	public Material rightArrowMaterial;
	public Material upArrowMaterial;
	
	/// <summary>
	/// Holds every placed marble in placement order. Lookups scan it by table position, so a marble
	/// removed from it no longer counts for matches, column counts or free-cell searches.
	/// </summary>
	public static List<Marble> createdMarbles;
	public static MarblesCreator singleton;

	/// <summary>
	/// Static state is rebuilt on each Awake, so a reloaded scene starts with an empty board.
	/// findMarblesToDropAndAdd needs singleton set here before it runs.
	/// </summary>
	void Awake () {
		singleton = this;
		createdMarbles = new List<Marble>();
	}

	void Start () {
		// The opening fill uses extras, so an empty board gets 5 middle marbles, 5 second marbles
		// and 4 more, 14 in all.
		bool dropExtraMarbles = true;
		findMarblesToDropAndAdd(dropExtraMarbles);		        
	}

	void Update () {
		// calculateMatch is called on every frame, since anyMove starts true.
		bool anyMove = true;
		
		Marble[] marbles = MarblesCreator.getMarbles();
		foreach(Marble marble in marbles) {
			if (marble.getMarbleState() == Marble.MarbleState.DROP) {
				anyMove = true;
				break;
			}
		}
		
		if(anyMove) {
			MarblesCreator.calculateMatch();
		}
	}

	/// <summary>
	/// Instantiates a marble, places and colors it, and registers it in createdMarbles so the grid
	/// lookups see it at once.
	/// </summary>
	public Marble addNewMarble(int tablePositionX, int tablePositionY, Marble.MarbleColor marbleColor) {
		Marble marble = Instantiate(marblePrefab);
		
		marble.setTablePosition(tablePositionX, tablePositionY);

		marble.setMarbleColor(marbleColor);

		createdMarbles.Add(marble);
		return marble;
	}

	/// <summary>
	/// Arrows are not added to createdMarbles, so they never occupy a cell for matching or
	/// counting.
	/// </summary>
	public MarbleArrow addNewMarbleArrow(int tablePositionX, int tablePositionY, MarbleArrow.MarbleArrowType marbleArrowType) {
		MarbleArrow marbleArrow = Instantiate(marbleArrowPrefab);
		
		marbleArrow.setMarbleArrowType(marbleArrowType);
		marbleArrow.setTablePosition (tablePositionX, tablePositionY);

		return marbleArrow;
	}

	public static Marble[] getMarbles() {
		// Returns a new array, so later changes to createdMarbles do not affect a loop over it.
		Marble[] marbles = createdMarbles.ToArray();
		return marbles;
	}

	public static void clearMarbles() {
		// Drops the references only; the marble GameObjects stay in the scene.
		createdMarbles.Clear ();
	}	

	public static bool isEmpty() {
		return createdMarbles.Count == 0;
	}

	public static List<Marble> findSelectedMarbles(int tablePositionX, int tablePositionY) {
		List<Marble> selectedMarbles = new List<Marble>();

		Marble[] marbles = getMarbles();		
		foreach(Marble marble in marbles) {
			// Keeps each marble in column tablePositionX and each marble in row 7. A marble in
			// both is added once, because the two tests share one condition.
			if(marble.getTablePositionX() == tablePositionX ||
			   marble.getTablePositionY() == 7) {
				selectedMarbles.Add(marble);
			}
		}

		return selectedMarbles;
	}

	public static List<Marble> findMarblesToDropAndAdd(bool extraMarblesToDrop) {
		List<Marble> droppedMarbles = new List<Marble>();
		
		//extra marbles to add
		int addMarbles = 0;
		// addMarbles limits only the third, weighted phase; the first two phases run whatever the
		// flag is.
		if(extraMarblesToDrop) {
			addMarbles = 4;
		}
		
		// Each pass places at most one marble and loops again, because every placement changes the
		// column counts the next search reads. On an empty board, five passes fill row 7, five
		// more give each column a second marble, and with extras four more follow.
		while(true) {
			Marble.MarbleColor dropColor = Marble.GetRandomColor();
			int[] position = null;
			
			position = findMarbleForMiddleRow ();
			if (position != null) {				
				// On the very first game the middle cells of columns 1 to 3 are forced yellow, so
				// those three adjacent middle marbles share one color.
				if (AllTime.firstTimeEverPlayed && position [0] >= 1 && position [0] <= 3) {
					dropColor = Marble.MarbleColor.YELLOW;
				}
				Marble marble = singleton.addNewMarble (position [0], position [1], dropColor);
				droppedMarbles.Add (marble);
				continue;
			}

			// A column that was just given its middle marble now holds one marble, so a later pass
			// picks it up here.
			position = findMarbleForSecondRow();
			if(position != null) {
				Marble marble = singleton.addNewMarble(position[0], position[1], dropColor);
				droppedMarbles.Add(marble);
				continue;

			}

			// When no free cell is left for an extra marble, the game-over summary is shown and
			// the loop ends through the break below.
			if(addMarbles > 0) {
				position = findMarble();
				if(position != null) {
					Marble marble = singleton.addNewMarble(position[0], position[1], dropColor);
					droppedMarbles.Add(marble);
					
					addMarbles--;			
					continue;
				} else {
					GameSummary.showEndOfGameSummary();
					Debug.Log("GAME OVER!!!");
				}
			}

			break;
		}
				
		return droppedMarbles;
	}

	/**
     * @return x (from 0 to NUMBER_OF_COLUMNS - 1), 7
     */
	private static int[] findMarbleForMiddleRow() {
		// Returns the first column, counting from 0 upward, that has no marble at all, paired with
		// row 7.
		int[] position = null;

		for (int x=0; x < NUMBER_OF_COLUMNS; x++) {
			if (getMarblesNumberInColumn(x) == 0) {
				position = new int[2] {x, 7};
				break;
			}
		}
		return position;
	}

	/// <summary>
	/// Picks the first column holding exactly one marble and places the next one in row 6 or row 8
	/// at random.
	/// </summary>
	private static int[] findMarbleForSecondRow() {
		int[] position = null;
		
		for (int x=0; x < NUMBER_OF_COLUMNS; x++) {
			if (getMarblesNumberInColumn(x) == 1) {
				bool randomMove = randomBool();
				int y = 7;
				y = randomMove ? y - 1 : y + 1;
				position = new int[2] {x, y};
				
				break;
			}
		}
		return position;
	}

	/// <summary>
	/// The weights 15, 20, 30, 20 and 15 sum to 100; rolling up to the sum of the weights left yields
	/// 0-99. For example, a roll of 0-15 picks column 0 and a roll of 36-65 picks column 2. A
	/// column found full on both sides is removed, so null comes back only once all five columns
	/// are full.
	/// </summary>
	private static int[] findMarble() {
		int[] position = null;

		Dictionary <int, int> weights = new Dictionary<int, int>();
		weights.Add(0, 15);
		weights.Add(1, 20);
		weights.Add(2, 30);
		weights.Add(3, 20);
		weights.Add(4, 15);
		
		while(weights.Count != 0) {
			// Random.Range with ints excludes the upper bound, so rand never reaches the current
			// weight total.
			int rand = Random.Range(0, weights.Values.Sum());
			int column = 0;
			
			int sum = 0;
			foreach (KeyValuePair <int, int> pair in weights) {
				sum += pair.Value;
				if(rand <= sum && pair.Value != 0) {
					column = pair.Key;
					break;
				}
			}
			
			// The side searched first is chosen at random, so extras land both before and after
			// the middle row.
			bool upFirst = randomBool ();
			position = findMarbleInColumn(column, upFirst);
			if(position != null) {
				break;
			}
			
			position = findMarbleInColumn(column, !upFirst);
			if(position != null) {
				break;
			}
			// Removing a full column lowers the total for the next roll, so the remaining columns
			// keep their relative weights.
			weights.Remove(column);
		}											
		return position;
	}

	/**
     * @param upFirst - if True first searching up, then down.
     * @return [x, y] if find else null
     */
	private static int[] findMarbleInColumn(int column, bool upFirst) {
		// Returns the free cell nearest the middle on the preferred side, falling back to the
		// other side. It returns null when the column has no free cell outside row 7.
		int[] position = null;
		
		if (upFirst) {
			//search from up
			position = findMarbleUpInColumn(column);
			if (position == null){
				//search from down
				position = findMarbleDownInColumn(column);
			}
		} else {
			position = findMarbleDownInColumn(column);
			if (position == null){
				//search from up
				position = findMarbleUpInColumn(column);
			}
		}
		
		return position;
	}

	/**
     * @param column - from 0 to NUMBER_OF_COLUMNS - 1
     * @return [x, y] if find else null
     */
	private static int[] findMarbleUpInColumn(int column) {		
		// Scans rows 6 down to 0 and returns the first empty one, so a gap nearer the middle is
		// filled before cells further out.
		int[] position = null;

		for (int y = 6; y >= 0; y--) {
			if(getMarble(column, y) == null) {
				position = new int[2] {column, y};
				break;
			}
		}
		return position;
	}
	
	/**
     * @param column - from 0 to NUMBER_OF_COLUMNS - 1
     * @return [x, y] if find else null
     */
	private static int[] findMarbleDownInColumn(int column) {		
		// Scans rows 8 up to 14 and returns the first empty one.
		int[] position = null;
		for (int y = 8; y < NUMBER_OF_ROWS; y++) {
			if(getMarble(column, y) == null) {
				position = new int[2] {column, y};
				break;
			}
		}
		return position;
	}

	/// <summary>
	/// Scans a fresh copy of createdMarbles and returns the first marble at that cell, or null;
	/// callers treat null as an empty cell.
	/// </summary>
	private static Marble getMarble(int column, int row) {
		Marble[] marbles = getMarbles();
		foreach (Marble marble in marbles) {
			if(marble.getTablePositionX() == column &&
			   marble.getTablePositionY() == row) {
				return marble;
			}
		}
		return null;
	}
	

	/**
     * @param column - from 0 to NUMBER_OF_COLUMNS - 1
     * @return number of existing marbles in column
     */
	private static int getMarblesNumberInColumn(int column) {
		// Counts occupied cells by calling getMarble for each of the 15 rows.
		int result = 0;
		
		for (int y = 0; y < NUMBER_OF_ROWS; y++) {
			if(getMarble(column, y) != null) {
				result++;
			}
		}
		
		return result;
	}

	/// <summary>
	/// Scans row 7 from left to right. marble1 marks the start of the current run and
	/// sameMarblesCount counts the same-colored HOLD marbles after it, so a run is sameMarblesCount
	/// + 1 long. For example, colors R, G, G, G, B: G restarts the run after R, two more G raise
	/// the count to 2, and B stops the scan, so columns 1 to 3 are removed. Returns true when a run
	/// of three or more was removed.
	/// </summary>
	public static bool calculateMatch() {		
		bool matchFound = false;
		
		int sameMarblesCount = 0;
		Marble marble1 = null;
		Marble marble2 = null;
		for(int x=0; x<MarblesCreator.NUMBER_OF_COLUMNS; x++) {
			if(marble1 == null) {
				Marble marble = getMarble(x, 7);
				if(marble == null) {
					Debug.Log("marble1 is null");
				}

				//first marble is found
				if(marble != null && marble.getMarbleState() == Marble.MarbleState.HOLD) {
					marble1 = marble;
				}
			} else {
				Marble marble = getMarble(x, 7);

				//second marble is found
				if(marble != null && marble.getMarbleState() == Marble.MarbleState.HOLD) {
					marble2 = marble;
				} else {					
					// An empty cell or a non-HOLD marble ends the run, and the next column can
					// start a new one.
					sameMarblesCount = 0;
					marble1 = null;
					marble2 = null;					
					continue;					
				}
				
				if(marble1 == null || marble2 == null) {
					Debug.LogError("MarbleCreator:calculateMatch unauthorized state!!!");
					return false;
				}

				if(marble1.getMarbleColor() == marble2.getMarbleColor()) {
					sameMarblesCount ++;
				} else {
					// A color change after a run of three or more stops the scan; otherwise the
					// run restarts at the new color.
					if(sameMarblesCount>1) {
						break;				
					}
					marble1 = marble2;
					sameMarblesCount = 0;	
					continue;	
				}
			}
		}
		int totalSameMarblesCount = sameMarblesCount + 1;
		if(totalSameMarblesCount >= 3) {
			matchFound = true;
			
			int firstPosition = marble1.getTablePositionX();
			List<Vector3> positions = new List<Vector3>();
			// The run covers consecutive columns starting at marble1's column, because every
			// marble in it came from adjacent cells of row 7.
			for(int x=firstPosition; x<firstPosition+totalSameMarblesCount; x++) {
				Marble marble = getMarble(x, 7);
				
				// Taking the marble out of createdMarbles before the neighbour lookups leaves this
				// column's row 7 empty for the moves below.
				createdMarbles.Remove(marble);
				marble.setMarbleState(Marble.MarbleState.DESTROY);
				
				positions.Add(marble.getVectorPosition());
				
				Marble marbleDown = getMarble(x, 6);
				Marble marbleUp = getMarble(x, 8);
				
				// Chooses which side fills the gap. A HOLD marble in row 6 wins, then a HOLD
				// marble in row 8, then isDropFirst decides if both exist, else whichever side has
				// a marble; with neither, the cell stays empty.
				if(marbleDown != null && marbleDown.getMarbleState() == Marble.MarbleState.HOLD) {
					moveMarblesDownOnPosition(x, 7);
				} else if(marbleUp != null && marbleUp.getMarbleState() == Marble.MarbleState.HOLD) {
					moveMarblesUpOnPosition(x, 7);
				} else if(marbleDown != null && marbleUp != null) {
					if(marbleDown.isDropFirst(marbleUp)) {
						moveMarblesDownOnPosition(x, 7);
					} else {
						moveMarblesUpOnPosition(x, 7);
					}
				} else if(marbleDown != null) {	
					moveMarblesDownOnPosition(x, 7);
				} else if(marbleUp != null) {						
					moveMarblesUpOnPosition(x, 7);
				}
				
			}
			// Each match lowers the progress total by 1, which takes four 0.25 increases to
			// regain.
			Progressbar.decreaseTime();
			ScoreHandler.processNewMatch(positions);
			
			updateGameSummary(marble1, totalSameMarblesCount);
			MatchUIHandler.playMatchSound();
			
			Debug.Log("FOUND MATCH: " + totalSameMarblesCount);
		}
		
		if(matchFound) {
			// The refill after a match adds no extras, so only empty middle cells and
			// single-marble columns get new marbles.
			bool dropExtraMarbles = false;
			findMarblesToDropAndAdd(dropExtraMarbles);		
		}
		
		return matchFound;
	}
				
	/// <summary>
	/// Counts the match toward the total and toward marble1's color. A size of 5 fills the whole
	/// 5-column row and also counts as one big match.
	/// </summary>
	private static void updateGameSummary(Marble marble1, int matchSize) {
			GameSummary.addMarbles(matchSize);
			if(marble1.getMarbleColor() == Marble.MarbleColor.BLUE) {
				GameSummary.addBlueMarbles(matchSize);
			} else if(marble1.getMarbleColor() == Marble.MarbleColor.RED) {
				GameSummary.addRedMarbles(matchSize);
			} else if(marble1.getMarbleColor() == Marble.MarbleColor.GREEN) {
				GameSummary.addGreenMarbles(matchSize);
			} else if(marble1.getMarbleColor() == Marble.MarbleColor.YELLOW) {
				GameSummary.addYellowMarbles(matchSize);
			}

			if(matchSize == 5) {
				GameSummary.addBigMatch(1);
			}
	}

	/// <summary>
	/// Moves the marble at row - 1 into row, sets it to DROP and recurses toward row 0. It stops at
	/// the first empty cell, so the block of marbles before the gap shifts by one.
	/// </summary>
	private static void moveMarblesDownOnPosition(int column, int row) {
		if(row == 0) {
			return;
		}
		
		Marble marbleDown = getMarble(column, row - 1);
		if(marbleDown != null) {
			marbleDown.setMarbleState(Marble.MarbleState.DROP);
			marbleDown.setTablePosition(column, row);
			moveMarblesDownOnPosition(column, row - 1);
		}
	}

	/// <summary>
	/// Does the same for rows after the gap: the marble at row + 1 moves into row and the recursion
	/// continues toward row 14, the last row.
	/// </summary>
	private static void moveMarblesUpOnPosition(int column, int row) {		
		if(row == 14) {
			return;
		}
		
		Marble marbleDown = getMarble(column, row + 1);
		if(marbleDown != null) {
			marbleDown.setMarbleState(Marble.MarbleState.DROP);
			marbleDown.setTablePosition(column, row);
			moveMarblesUpOnPosition(column, row + 1);
		}
	}

	/// <summary>
	/// Random.value lies between 0 and 1, so this is true about half the time.
	/// </summary>
	private static bool randomBool() {
		return Random.value >= 0.5;
	}
}
