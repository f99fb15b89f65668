/*
 * Builds boards with Game.Board, drives frames and drags with Game.Run, and reads rows back with
 * Host.Board. A row string starts at column 4, so its letters read from column 4 down to column 0.
 * The game's state is static, so each fact first calls Game.Board, which zeroes the summary and
 * reloads the scene before setting the marbles.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The rules of the board that the jobs rest on.</summary>
public class BoardTests {

    [Fact]
    public void TheMiddleRowWrapsFromColumnFourToZero() {
        Game.Board(6, "YBRGB", "RGBYR", "GRYBG");
        // A -30 drag in x moves each marble of row 7 from column c to c+1, and column 4's marble
        // wraps to column 0: RGBYR becomes GBYRR.
        Game.Run("drag 1 7 -30 0");
        Assert.Equal("GBYRR", Host.Board()[7]);
    }

    [Fact]
    public void AVerticalStepIsRefusedAtTheEdgesAndWithoutARestingMarbleBeyondTheMiddle() {
        string[] full = { "R....", "G....", "B....", "Y....", "R....", "G....", "B....", "RGBYR", "G....", "B....", "Y....", "R....", "G....", "B....", "Y...." };
        // Column 4 is full from row 0 to row 8, and a +30 drag moves a column toward row 0, so
        // there is no free cell and nothing moves; the -30 case below does the same against row
        // 14.
        Game.Board(0, full[..9]);
        Game.Run("drag 4 7 0 30");
        Assert.Equal(full[..9], Host.Board()[..9]);

        Game.Board(6, full[6..]);
        Game.Run("drag 4 7 0 -30");
        Assert.Equal(full[6..], Host.Board()[6..]);

        Game.Board(6, "B....", "RGBYR", "g....");
        Game.Run("drag 4 7 0 30");
        Assert.Equal(new[] { "B....", "RGBYR", "g...." }, Host.Board()[6..9]);
    }

    [Fact]
    public void AShortDragSnapsBack() {
        Game.Board(6, "YBRGB", "RGBYR", "GRYBG");
        // A 20-unit drag leaves the row as it was and returns the marble to its cell at x 4, z 14
        // for column 2, row 7, which is twice the column and twice the row.
        Game.Run("drag 2 7 20 0");

        Assert.Equal("RGBYR", Host.Board()[7]);
        Assert.True(Game.MarbleAt(2, 7).getVectorPosition() == new Vector3(4, 0, 14));
    }

    [Fact]
    public void RunsOfThreeAndFiveClearAndCount() {
        Game.Board(6, "RGBYR", "YYYYY", "GRYBG");
        Assert.True(MarblesCreator.calculateMatch());
        Assert.Equal(new[] { 5, 5, 1 }, new[] { GameSummary.getYellowMarbles(), GameSummary.getMarbles(), GameSummary.getBigMatch() });

        Game.Board(6, "RGBYR", "GGGRR", "GRYBG");
        Assert.True(MarblesCreator.calculateMatch());
        // Three greens count no big match, and columns 4 to 2 refill with dropping marbles in row
        // 6's colours, so the row reads rgbRR.
        Assert.Equal(new[] { 3, 0, 0 }, new[] { GameSummary.getGreenMarbles(), GameSummary.getRedMarbles(), GameSummary.getBigMatch() });
        Assert.Equal("rgbRR", Host.Board()[7]);
    }

    [Fact]
    public void NoRunOfThreeAcrossAColourBreakOrADroppingMarble() {
        Game.Board(6, "YBRGB", "RRGRR", "GRYBG");
        // Read around the wrap, columns 1, 0, 4 and 3 hold four reds, yet nothing matches, so runs
        // do not wrap the way drags do.
        Assert.False(MarblesCreator.calculateMatch());

        Game.Board(6, "YBRGB", "RRrGB", "GRYBG");
        Assert.False(MarblesCreator.calculateMatch());
        Assert.Equal(0, GameSummary.getMarbles());
    }

    [Fact]
    public void AClearedCellRefillsFromTheRestingSideFirst() {
        Game.Board(6, "...Gg", "GBRRR", "..YBB");
        Assert.True(MarblesCreator.calculateMatch());
        // Column 2 takes row 8's Y because row 6 is empty there. Column 1 takes row 6's resting G
        // over row 8's B. Column 0 takes row 8's B because row 6's g is still dropping, and that g
        // stays in row 6.
        Assert.Equal("GBygb", Host.Board()[7]);
        Assert.Equal(".g", Host.Board()[6].Substring(3));
    }

    [Fact]
    public void MarblesInOneSecondScoreTenMoreEachAndAddUpAfterIt() {
        Game.Board(6, "YBRGB", "RGBYR", "GRYBG");
        List<Vector3> three = new List<Vector3> { new Vector3(0, 0, 14), new Vector3(2, 0, 14), new Vector3(4, 0, 14) };

        ScoreHandler.processNewMatch(three);
        Game.Run("wait 0.5");
        ScoreHandler.processNewMatch(three);
        // The second match came at 0.5 s, so nothing is scored at 1.4 s. At 1.6 s the six marbles
        // add 240, which fits 15+25+35+45+55+65. The lone third match adds 75 (15+25+35) once its
        // own second has passed.
        Assert.Contains("Score: 0", Game.Run("wait 0.9", "show"));
        Assert.Contains("Score: 240", Game.Run("wait 0.2", "show"));

        ScoreHandler.processNewMatch(three);
        Assert.Contains("Score: 315", Game.Run("wait 1.1", "show"));
        Assert.Equal(315, GameSummary.getPoints());
    }

    [Fact]
    public void DropsOfFourComeFasterAndFaster() {
        Game.Board(6, "YBRGB", "RGBYR");
        int Marbles() => MarblesCreator.getMarbles().Length;

        // Rows 6 and 7 start with ten marbles; four are added between 10.1 and 10.4 s and four
        // more between 19.9 and 20.2 s.
        Game.Run("wait 10.1");
        Assert.Equal(10, Marbles());
        Game.Run("wait 0.3");
        Assert.Equal(14, Marbles());
        Game.Run("wait 9.5");
        Assert.Equal(14, Marbles());
        Game.Run("wait 0.3");
        Assert.Equal(18, Marbles());
    }

    [Fact]
    public void TheGameEndsPastAHundredOrOnAFullBoard() {
        Game.Board(6, "YBRGB", "RGBYR", "GRYBG");
        Progressbar.totalProgress = 99.5f;
        Game.Run("wait 0.6");
        Assert.False(GameSummary.isEndOfGame());
        Game.Run("wait 0.25");
        Assert.True(GameSummary.isEndOfGame());

        Game.Board(0, Enumerable.Range(0, 15).Select(y => y % 2 == 0 ? "RGBYR" : "GBYRG").ToArray());
        MarblesCreator.findMarblesToDropAndAdd(true);
        Assert.True(GameSummary.isEndOfGame());
    }

    [Fact]
    public void ADroppingMarbleRestsOnArrival() {
        Game.Board(6, "YBRGB", "RGbYR", "GRYBG");
        Game.Run("wait 0.7");
        Assert.Equal(Marble.MarbleState.DROP, Game.MarbleAt(2, 7).getMarbleState());
        Game.Run("wait 0.2");
        Assert.Equal(Marble.MarbleState.HOLD, Game.MarbleAt(2, 7).getMarbleState());
        Assert.True(Game.MarbleAt(2, 7).getVectorPosition() == new Vector3(4, 0, 14));
    }

    [Fact]
    public void TheMarbleNearerItsCellDropsFirst() {
        Game.Board(6, "....r", "....R", "....g");
        Marble above = Game.MarbleAt(0, 6), below = Game.MarbleAt(0, 8);
        // A cell's z is twice its row, so above sits 4 from its cell at z 12 and below sits 3 from
        // its cell at z 16; below is nearer, so it drops first.
        above.transform.position = new Vector3(0, 0, 8);
        below.transform.position = new Vector3(0, 0, 19);
        Assert.False(above.isDropFirst(below));
        Assert.True(below.isDropFirst(above));
    }

    [Fact]
    public void ATouchSelectsTheColumnAndTheMiddleRowWithArrowsUnlessTheSummaryShows() {
        Game.Board(6, "YBRGB", "RGBYR", "GRYBG");
        Game.MarbleAt(2, 6).gameObject.SendMessage("OnMouseDown");

        // Column 2 holds three marbles and row 7 holds five, with one shared between them, so
        // seven are selected.
        Assert.Equal(7, SelectedMarbles.getSelectedMarbles().Length);
        Assert.Same(Game.MarbleAt(2, 6), SelectedMarbles.getMainSelectedMarble());
        string[] arrows = Engine.Objects.Where(o => o.GetComponent<MarbleArrow>() != null).Select(o => o.GetComponent<Renderer>().sharedMaterial.name).ToArray();
        Assert.Equal(new[] { "leftArrowMaterial", "rightArrowMaterial", "upArrowMaterial", "downArrowMaterial" }, arrows);

        Game.Board(6, "YBRGB", "RGBYR", "GRYBG");
        Game.Run("click SummaryBtn");
        Game.MarbleAt(2, 6).gameObject.SendMessage("OnMouseDown");
        Assert.True(SelectedMarbles.isEmpty());
    }
}
