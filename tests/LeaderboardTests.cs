/*
 * Checks the leaderboard screens against a local leaderboard server. Game.NewServer starts that
 * server and routes all HTTP through it, so each fact calls it first to begin with empty boards.
 * Add writes a row to both boards with the private codes. OpenBoards loads the home scene, opens
 * the boards and waits 0.1 s for their downloads.
 */
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>The leaderboards and the name change, against the stand-in leaderboard server.</summary>
public class LeaderboardTests {

    static void Add(string id, int score, string name) {
        Game.Get(Highscores.PRIVATE_CODE + "/add/" + id + "/" + score + "/100/" + WWW.EscapeURL(name));
        // The level board gets the score divided by 100, so 600 is stored as 6.
        Game.Get(Highlevels.PRIVATE_CODE + "/add/" + id + "/" + score / 100 + "/100/" + WWW.EscapeURL(name));
    }

    static string OpenBoards(params string[] commands) {
        Host.Load("HomeScene");
        return Game.Run(new[] { "click HighscoresBtn", "wait 0.1" }.Concat(commands).ToArray());
    }

    [Fact]
    public void TheBoardsShowRankedPagesThatStopAtTheEnds() {
        Game.NewServer();
        Add("a", 900, "Ann");
        Add("b", 800, "");
        Add("c", 700, "Abcdefghijklmnopqrstuvwxyz");
        Add(AllTime.getUserId(), 600, AllTime.getUsername());
        Add("e", 500, "Eve");
        Add("f", 400, "Fay");

        string[] screens = OpenBoards("show", "click BestScoresNextBtn", "click BestScoresNextBtn", "show",
            "click BestScoresPrevBtn", "click BestScoresPrevBtn", "click BestLevelsNextBtn", "show").Split("== Highscores ==");

        // Pages hold five ranks. Two Next clicks reach ranks 6 and 7 and stop there, and two Prev
        // clicks return to rank 1. BestLevelsNext then pages only the level board.
        Assert.Contains("ScoreName1: 1. Ann\n", screens[1]);
        Assert.Contains("ScoreName2: 2. Unknown\n", screens[1]);
        // An empty name shows as Unknown, and a 26-letter name is cut to 17 letters followed by
        // three dots.
        Assert.Contains("ScoreName3: 3. Abcdefghijklmnopq...\n", screens[1]);
        Assert.Contains("ScoreName4: <color=blue>4. " + AllTime.getUsername() + "</color>", screens[1]);
        Assert.Contains("Score4: 600\n", screens[1]);
        Assert.Contains("LevelName5: 5. Eve\n", screens[1]);
        Assert.Contains("ScoreName1: 6. Fay\nScoreName2: 7. \n", screens[2]);
        Assert.Contains("ScoreName1: 1. Ann\n", screens[3]);
        Assert.Contains("LevelName1: 6. Fay\n", screens[3]);
    }

    [Fact]
    public void AFailedDownloadOrAMalformedRowLeavesTheFetchingRows() {
        Game.NewServer();
        // The id holds a pipe, the field separator of the piped rows, and with this row on the
        // server the rows keep their Fetching text.
        Add("x|y", 100, "Bad");
        Assert.Contains("LevelName1: 1. Fetching...\n", OpenBoards("show"));

        // No server answers on this proxy, so the download fails; the NewServer call below
        // restores a working proxy for later facts.
        HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:9");
        Assert.Contains("ScoreName1: 1. Fetching...\n", OpenBoards("show"));
        Game.NewServer();
    }

    [Fact]
    public void ANewNameIsSavedUploadedAndShownOnce() {
        Game.NewServer();
        string oldName = AllTime.getUsername(), newName = "Name " + System.Guid.NewGuid().ToString("N")[..8];
        Add(AllTime.getUserId(), 600, oldName);

        // Entering the same name changes nothing: the field and the info label keep their text,
        // and the saved name stays.
        string unchanged = OpenBoards("name", "show", "name " + oldName, "show");
        Assert.Contains("NameField: " + oldName + "\nInfoLabel: Click on name to change it", unchanged);
        Assert.Equal(oldName, PlayerPrefs.GetString("username"));

        string changed = Game.Run("name " + newName, "show", "name Other");
        Assert.Contains("InfoLabel: Name changed", changed);
        Assert.Contains("ScoreName1: <color=blue>1. " + newName + "</color>", changed);
        Assert.Contains("LevelName1: <color=blue>1. " + newName + "</color>", changed);
        // After one change no name field is left, so the second name command is refused.
        Assert.Contains("no name field to type in", changed);
        Assert.Equal(newName, PlayerPrefs.GetString("username"));
        Assert.Contains(AllTime.getUserId() + "|600|100|" + newName + "|", Game.Leaderboard(Highscores.PUBLIC_CODE));
        Assert.Contains(AllTime.getUserId() + "|6|100|" + newName + "|", Game.Leaderboard(Highlevels.PUBLIC_CODE));
    }

    [Fact]
    public void TheStartAndAGameOverUploadTheBestScoreAndLevel() {
        Game.NewServer();
        string home = Game.NewHome();
        // A first start alone uploads a score of 0 and a level of 1 for the new player.
        Game.Start(home, "wait 0.1");
        string prefs = File.ReadAllText(home + "/.marbles/PlayerPrefs.json");
        string id = Regex.Match(prefs, "\"userid\":\"(\\d+)\"").Groups[1].Value, name = Regex.Match(prefs, "User\\d{4}").Value;
        Assert.Contains(id + "|0|100|" + name + "|", Game.Leaderboard(Highscores.PUBLIC_CODE));
        Assert.Contains(id + "|1|100|" + name + "|", Game.Leaderboard(Highlevels.PUBLIC_CODE));

        Game.Start(home, "click ScenarioPlayBtn", "wait 130");
        string best = Regex.Match(File.ReadAllText(home + "/.marbles/PlayerPrefs.json"), "\"highscore\":\"(\\d+)\"").Groups[1].Value;
        Assert.NotEqual("0", best);
        Assert.Contains(id + "|" + best + "|100|" + name + "|", Game.Leaderboard(Highscores.PUBLIC_CODE));
    }
}
