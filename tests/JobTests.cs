/*
 * Plays each feature end to end. In-process facts load a scene with Host.Load or Game.Board, set
 * static state directly (points through GameSummary, progress through Progressbar.totalProgress)
 * and advance frames with Game.Run. The others call Game.Start, which runs the example program as
 * its own process with HOME set to a given folder. Its saves and preferences therefore land under
 * that folder's .marbles, where a later Start reads them back. A show screen lists each object's
 * name with its text or, in brackets, its material.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>One test for each job, played through the example's scenes and frames.</summary>
public class JobTests {

    /// <summary>
    /// No row and no column holds three of one colour, so this board has no run to clear, and only
    /// the action under test changes it.
    /// </summary>
    const string NoMatch6 = "YBRGB", NoMatch7 = "RGBYR", NoMatch8 = "GRYBG";

    [Fact]
    public void StartShowsTheHomeScreenOfANewPlayer() {
        string home = Game.NewHome();
        string screen = Game.Start(home, "wait 2.5", "show");

        Assert.Contains("BestScore: Best Score 0", screen);
        Assert.Contains("Level0 [currentMaterial]", screen);
        Assert.Contains("Level8 [unavailableMaterial]", screen);
        Assert.Contains("LevelText: Level 1", screen);
        Assert.Contains("Quest1: <color=red>1. Collect 20 red marbles.\n20 left</color>", screen);
        Assert.Contains("QuestStar3 [notCompletedMaterial]", screen);
        Assert.Contains("Audio: backgroundMusic plays in 1 s", screen);
        // The first start writes preferences holding a generated name of User plus four digits, a
        // highscore of 0 and a numeric user id, each stored as a string.
        Assert.Matches("\"username\":\"User\\d{4}\".*\"highscore\":\"0\".*\"userid\":\"\\d+\"", File.ReadAllText(home + "/.marbles/PlayerPrefs.json"));
    }

    [Fact]
    public void PlayOpensAFreshBoardWithTheAdLoaded() {
        Host.Load("HomeScene");
        GameSummary.addPoints(50);
        string screen = Game.Run("click ScenarioPlayBtn", "show");

        Assert.Contains("== MiniGame ==", screen);
        Assert.Equal(0, GameSummary.getPoints());
        Assert.True(admob.Admob.Instance().isInterstitialReady());
        string[] board = Host.Board();
        Assert.Equal(14, board.Sum(row => row.Count(char.IsLetter)));
        // The new board holds 14 marbles, with yellows in columns 3 to 1 of row 7, and every
        // column has a marble in row 6 or row 8.
        Assert.Matches("^[rgby]yyy[rgby]$", board[7]);
        Assert.All(Enumerable.Range(0, 5), i => Assert.True(board[6][i] != '.' || board[8][i] != '.'));
    }

    [Fact]
    public void SwipesMoveTheMiddleRowAndAColumn() {
        Game.Board(6, NoMatch6, NoMatch7, NoMatch8);

        Game.Run("drag 2 7 30 0");
        // A +30 drag in x moves each marble of row 7 from column c to c-1, and column 0's marble
        // wraps to column 4: RGBYR becomes RRGBY.
        Assert.Equal("RRGBY", Host.Board()[7]);

        Game.Run("drag 4 7 0 30");
        // A +30 drag in y moves column 4 one row toward row 0 without wrapping: row 6's Y goes to
        // row 5, the marbles below follow it up, and row 8 is left empty in that column.
        Assert.Equal(new[] { "Y....", "RBRGB", "GRGBY", ".RYBG" }, Host.Board()[5..9]);
    }

    [Fact]
    public void AMatchClearsScoresAndCounts() {
        Game.Board(6, "GBYGB", "RRRGB", "BGRYG");
        Progressbar.totalProgress = 10;

        string output = Game.Run("wait 0.1");
        Assert.Contains("FOUND MATCH: 3", output);
        Assert.Contains("Audio: matchAudioClip plays at volume", output);
        Assert.Equal(6, MatchUIHandler.getStars().Length);
        // Three reds clear within 0.1 s, showing six stars and taking progress from 10 to 9.
        Assert.Equal(9, Progressbar.totalProgress);
        Assert.Equal(new[] { 3, 3, 0 }, new[] { GameSummary.getRedMarbles(), GameSummary.getMarbles(), GameSummary.getBigMatch() });

        string screen = Game.Run("wait 1.4", "show");
        Assert.Contains("Score: 75", screen);
        // After 1.5 s the 75 points show, row 6's G, B and Y have dropped into the cleared columns
        // 4 to 2, and no star clone is left.
        Assert.Equal("GBYGB", Host.Board()[7]);
        Assert.DoesNotContain(Engine.Objects, o => o.name == "Star(Clone)");
    }

    [Fact]
    public void TimeUpEndsTheGameAndSavesIt() {
        Game.Board(6, NoMatch6, NoMatch7, NoMatch8);
        // Ten more than the best score, so the game over has to record a new best.
        int points = AllTime.getBestScore() + 10;
        GameSummary.addPoints(points);
        List<AbstractScenarioEvent> quests = AllTime.getCurrentBox().getEvents();
        int progress = quests.Sum(e => e.getCurrentNumber());
        Progressbar.totalProgress = 99.5f;

        string screen = Game.Run("wait 1", "show");
        Assert.True(GameSummary.isEndOfGame());
        Assert.Contains("summaryTotalScoreTextMesh: <color=#70297a>Score: " + points + "</color>", screen);
        Assert.Contains("HomeBtn [upBtn]", screen);
        Assert.DoesNotContain("ResetBtn", screen);
        Assert.Equal(points, AllTime.getBestScore());
        Assert.Equal(points, PlayerPrefs.GetInt("highscore"));
        Assert.True(quests.Sum(e => e.getCurrentNumber()) > progress);
        // The game over also advances the quests and writes playerBoxes.dat to the data folder.
        Assert.True(File.Exists(Application.persistentDataPath + "/playerBoxes.dat"));
        Assert.Contains("Analytics: gameOver currentBoxLevel=" + AllTime.getCurrentBoxLevel(), screen);
    }

    [Fact]
    public void TheSummaryTogglesDuringPlayButNotAfterGameOver() {
        Game.Board(6, NoMatch6, NoMatch7, NoMatch8);

        string shown = Game.Run("click SummaryBtn", "wait 1.2", "show");
        Assert.Contains("summaryTotalScoreTextMesh", shown);
        Assert.Contains("ResetBtn [upBtn]", shown);
        string hidden = Game.Run("click SummaryBtn", "wait 1.2", "show");
        Assert.DoesNotContain("summaryTotalScoreTextMesh", hidden);

        Progressbar.totalProgress = 100;
        // Progress at 100 ends the game within 0.5 s, and after that a SummaryBtn click leaves the
        // summary on screen.
        string over = Game.Run("wait 0.5", "click SummaryBtn", "wait 1.2", "show");
        Assert.Contains("summaryTotalScoreTextMesh", over);
    }

    [Fact]
    public void ResetRestartsTheGameWithAZeroedSummary() {
        Game.Board(6, NoMatch6, NoMatch7, NoMatch8);
        GameSummary.addPoints(75);

        string screen = Game.Run("click SummaryBtn", "wait 1.2", "click ResetBtn", "show");
        Assert.Equal(0, GameSummary.getPoints());
        Assert.Contains("== MiniGame ==", screen);
        Assert.DoesNotContain("summaryTotalScoreTextMesh", screen);
        Assert.DoesNotContain(".", Host.Board()[7]);
    }

    [Fact]
    public void HomeShowsTheAdAndTheUpdatedBestScore() {
        Host.Load("HomeScene");
        Game.Run("click ScenarioPlayBtn");
        int points = AllTime.getBestScore() + 5;
        GameSummary.addPoints(points);
        Progressbar.totalProgress = 99.9f;

        string screen = Game.Run("wait 1", "click HomeBtn", "show");
        // At 99.9 progress the game ends within a second; HomeBtn then shows the interstitial ad,
        // followed by the home screen with the new best score and the level number one above
        // getCurrentBoxLevel.
        Assert.Contains("Ad: interstitial shown", screen);
        Assert.Contains("== HomeScene ==", screen);
        Assert.Contains("BestScore: Best Score " + points, screen);
        Assert.Contains("LevelText: Level " + (AllTime.getCurrentBoxLevel() + 1), screen);
    }

    [Fact]
    public void ADoneLevelOpensTheNextOneAndSurvivesARestart() {
        string home = Game.NewHome();
        List<ScenarioBox> boxes = new List<ScenarioBox> { ScenarioBoxCreator.createW0B0(), ScenarioBoxCreator.createW0B1() };
        List<AbstractScenarioEvent> quests = boxes[0].getEvents();
        // The first box is saved with its first and third quests done and its second quest at 2,
        // and the one game played here completes it.
        quests[0].setCompleted(true);
        quests[2].setCompleted(true);
        quests[1].setCurrentNumber(2);
        Game.SaveBoxes(home, boxes);

        // The 130 s wait lets the game end before HomeBtn is clicked, and the second Start checks
        // that the new level was saved to disk.
        string played = Game.Start(home, "show", "click ScenarioPlayBtn", "wait 130", "click HomeBtn", "show");
        string restarted = Game.Start(home, "show");

        Assert.Contains("LevelText: Level 1", played.Substring(0, played.IndexOf("MuteBtn")));
        foreach (string screen in new[] { played.Substring(played.LastIndexOf("==")), restarted }) {
            Assert.Contains("LevelText: Level 2", screen);
            Assert.Contains("Level0 [colectedMaterial]", screen);
            Assert.Contains("Level1 [currentMaterial]", screen);
            Assert.Contains("Quest1: <color=red>1. Collect 3 big matches in one game.", screen);
        }
    }

    [Fact]
    public void ADamagedSaveGivesFreshLevelsAndAllDoneStaysOnTheLastLevel() {
        string damaged = Game.NewHome();
        Directory.CreateDirectory(damaged + "/.marbles");
        File.WriteAllText(damaged + "/.marbles/playerBoxes.dat", "not a save");
        string fresh = Game.Start(damaged, "show");
        Assert.Contains("error loading boxes", fresh);
        Assert.Contains("LevelText: Level 1", fresh);
        Assert.Contains("Level0 [currentMaterial]", fresh);

        string done = Game.NewHome();
        // Even with nine saved boxes whose quests are all done, the last level, Level8, remains
        // the current one.
        Game.SaveBoxes(done, Enumerable.Range(0, 9).Select(_ => {
            ScenarioBox box = ScenarioBoxCreator.createW0B8();
            box.getEvents().ForEach(e => e.setCompleted(true));
            return box;
        }).ToList());
        string last = Game.Start(done, "show");
        Assert.Contains("Level7 [colectedMaterial]", last);
        Assert.Contains("Level8 [currentMaterial]", last);
    }

    [Fact]
    public void MuteIsRememberedAcrossScenesAndRestarts() {
        string home = Game.NewHome();
        string muted = Game.Start(home, "click MuteBtn", "click ScenarioPlayBtn", "show");
        // The second Start reads the mute setting from the same home's preferences, so the music
        // starts paused.
        string restarted = Game.Start(home, "wait 2.5", "show");

        Assert.Contains("Audio: all paused", muted);
        Assert.Contains("MuteBtn [muteOnBtn]", muted.Substring(muted.IndexOf("== MiniGame ==")));
        Assert.Contains("MuteBtn [muteOnBtn]", restarted);
        Assert.Contains("Audio: backgroundMusic plays in 1 s (paused)", restarted);
    }

    [Fact]
    public void QuitEndsTheProgram() {
        Host.Load("HomeScene");
        string output = Game.Run("click QuitBtn", "show");

        Assert.Contains("Quit APP", output);
        Assert.DoesNotContain("==", output);
    }

    [Fact]
    public void TheGameShowsTheFrameRate() {
        Game.Board(6, NoMatch6, NoMatch7, NoMatch8);
        // One frame lasts Time.deltaTime, 1/60 s, which prints as 16.7 ms.
        Assert.Contains("16.7 ms (60 fps)", Game.Run("wait 2", "show"));
    }
}
