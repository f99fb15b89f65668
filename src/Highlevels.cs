/*
 * Downloads the box-level leaderboard as pipe-separated text, parses it into Highscore rows and
 * shows one page on a fixed set of TextMesh rows, with the local player's row in blue. Page size
 * is the number of name rows, and highscoresCurrentPage picks the slice shown. Static entry points
 * run through the instance set in Awake, so they need a Highlevels object in the scene. Renaming
 * edits the loaded row in memory, so the table updates without a new download.
 */
using UnityEngine;
using System.Collections;

public class Highlevels : MonoBehaviour {

    #region Singleton
    private static Highlevels instance;

    private void Awake() {
        instance = this;
    }
    #endregion


    public const string PRIVATE_CODE = "YOUR_LEVELS_PRIVATE_CODE";
    public const string PUBLIC_CODE = "YOUR_LEVELS_PUBLIC_CODE";
    public const string WEB_URL = "http://dreamlo.com/lb/";

    /// <summary>
    /// Read in parallel with the score rows by index, so the score array needs at least as many
    /// entries as the name array.
    /// </summary>
    public TextMesh[] highscoreNameTextMesh;
    public TextMesh[] highscoreScoreTextMesh;

    /// <summary>
    /// Empty until a download succeeds; on failure it stays empty and the rows keep their
    /// "Fetching..." text.
    /// </summary>
    Highscore[] highscores;

    private int highscoresCurrentPage;

    // Use this for initialization
    void Start() {
        highscoresCurrentPage = 0;
        highscores = new Highscore[0];

        for (int i = 0; i < highscoreNameTextMesh.Length; i++) {
            highscoreNameTextMesh[i].text = (i + 1) + ". Fetching...";
            highscoreScoreTextMesh[i].text = string.Empty;
        }

        DownloadHighscores();
    }

    void DownloadHighscores() {
        StartCoroutine(DownloadHighscoresEnumerator());
    }

    IEnumerator DownloadHighscoresEnumerator() {
        // The "/pipe/" request returns the whole board as text, one entry per line.
        WWW www = new WWW(WEB_URL + PUBLIC_CODE + "/pipe/");
        yield return www;

        if (string.IsNullOrEmpty(www.error)) {
            highscores = FormatHighscores(www.text);
            RefreshHighscoresTable();
        } else {
            print("Error uploading" + www.error);
        }
        yield return null;
    }

    /// <summary>
    /// Each non-empty line is split on '|': field 0 is the user id, field 1 the score, field 3 the
    /// name. Example: "abc|7|100|Ann" → id abc, score 7, name Ann. A line with fewer than four
    /// fields or a non-numeric score throws, which ends the download coroutine before the table is
    /// refreshed.
    /// </summary>
    Highscore[] FormatHighscores(string textStream) {
        string[] entries = textStream.Split(new char[] { '\n' }, System.StringSplitOptions.RemoveEmptyEntries);
        Highscore[] tmp_highscores = new Highscore[entries.Length];

        for (int i = 0; i < entries.Length; i++) {
            string[] entryInfo = entries[i].Split(new char[] { '|' });
            string userid = entryInfo[0];
            int score = int.Parse(entryInfo[1]);
            string username = entryInfo[3];
            tmp_highscores[i] = new Highscore(userid, username, score);
        }

        return tmp_highscores;
    }

    /// <summary>
    /// Finds the row by AllTime's user id, so only the local player's row can be renamed.
    /// </summary>
    public static void ChangeUserNameInLoadedHighScores(string newName) {
        string userId = AllTime.getUserId();
        instance.StartCoroutine(instance.ChangeUserNameInLoadedHighScoresEnumerator(userId, newName));
    }

    /// <summary>
    /// Only the first matching row is renamed and redrawn; with no match nothing changes and
    /// nothing is sent to the server.
    /// </summary>
    IEnumerator ChangeUserNameInLoadedHighScoresEnumerator(string userId, string newName) {
        //search for user to be modified
        foreach (Highscore highscore in highscores) {
            if (highscore.userId.Equals(userId)) {
                highscore.username = newName;

                RefreshHighscoresTable();
                break;
            }
        }

        yield return null;

    }


    /// <summary>
    /// Row i shows entry page × rows + i. Example: 5 rows on page 2 show entries 10 to 14 as ranks
    /// 11 to 15. Rows past the end of the data show their rank with an empty name and score.
    /// </summary>
    public void RefreshHighscoresTable() {
        Highscore[] hs = highscores;
        int numberOfHighscoresPerPage = highscoreNameTextMesh.Length;
        string userId = AllTime.getUserId();

        for (int i = 0; i < numberOfHighscoresPerPage; i++) {
            int hsIndex = highscoresCurrentPage * numberOfHighscoresPerPage + i;
            int rank = hsIndex + 1;

            string label = string.Empty;
            string score = string.Empty;
            bool isMine = false;

            if (hsIndex < hs.Length) {
                string hsUserId = hs[hsIndex].userId;
                // An empty local id never marks a row as the player's own.
                if (!string.IsNullOrEmpty(userId) && userId.Equals(hsUserId)) {
                    isMine = true;
                }
                label = hs[hsIndex].username;
                if (string.IsNullOrEmpty(label)) {
                    label = "Unknown";
                }
                // Names over 20 characters are cut to 17 plus "...", so the label is at most 20
                // long.
                if (label.Length > 20) {
                    label = label.Substring(0, 17) + "...";
                }
                score = string.Empty + hs[hsIndex].score;
            }

            if (isMine) {
                highscoreNameTextMesh[i].text = "<color=blue>" + rank + ". " + label + "</color>";
            } else {
                highscoreNameTextMesh[i].text = rank + ". " + label;
            }
            highscoreScoreTextMesh[i].text = score;
        }
    }

    public static void ShowNextHighscores() {
        if (instance != null) {
            instance.StartCoroutine(instance.ShowNextHighscoresEnumerator());
        }
    }

    /// <summary>
    /// Moves forward only while entries remain past the current page. Example: 5 rows and 12
    /// entries, on page 1: 12 &gt; 10, so page 2 shows ranks 11 and 12; on page 2: 12 &gt; 15 fails
    /// and the page stays.
    /// </summary>
    IEnumerator ShowNextHighscoresEnumerator() {
        int pageSize = highscoreNameTextMesh.Length;
        if (highscores.Length > (highscoresCurrentPage + 1) * pageSize) {
            highscoresCurrentPage++;
            RefreshHighscoresTable();
        }
        yield return null;
    }

    public static void ShowPrevHighscores() {
        if (instance != null) {
            instance.StartCoroutine(instance.ShowPrevHighscoresEnumerator());
        }
    }

    /// <summary>
    /// Stops at page 0.
    /// </summary>
    IEnumerator ShowPrevHighscoresEnumerator() {
        if (highscoresCurrentPage > 0) {
            highscoresCurrentPage--;
            RefreshHighscoresTable();
        }
        yield return null;
    }
}
