/*
 * Downloads the best-score leaderboard, parses it into Highscore rows and shows one page at a time
 * on fixed TextMesh rows, with the local player's row in blue; it works the same way as Highlevels
 * but against the score board. The row count sets the page size and highscoresCurrentPage selects
 * the slice. Static calls go through the instance set in Awake, so a Highscores object must be in
 * the scene. A rename edits the loaded row in memory and redraws, with no new download.
 */
using UnityEngine;
using System.Collections;

public class Highscores : MonoBehaviour {

    #region Singleton
    private static Highscores instance;

    private void Awake() {
        instance = this;
    }
    #endregion


    public const string PRIVATE_CODE = "YOUR_SCORES_PRIVATE_CODE";
    public const string PUBLIC_CODE = "YOUR_SCORES_PUBLIC_CODE";
    public const string WEB_URL = "http://dreamlo.com/lb/";

    /// <summary>
    /// Name and score rows are paired by index, so the score array must be at least as long as the
    /// name array.
    /// </summary>
    public TextMesh[] highscoreNameTextMesh;
    public TextMesh[] highscoreScoreTextMesh;

    /// <summary>
    /// Starts empty and is replaced as a whole only after a successful download and parse.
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
        // Reads the public board as plain text, one entry per line.
        WWW www = new WWW(WEB_URL + PUBLIC_CODE + "/pipe/");
        yield return www;

        if (string.IsNullOrEmpty(www.error)) {
            highscores = FormatHighscores(www.text);
            RefreshHighscoresTable();
        } else {
            // On failure the rows keep the "Fetching..." placeholders set in Start.
            print("Error uploading" + www.error);
        }
        yield return null;
    }

    /// <summary>
    /// Fields per line are id, score, an unused field and name. Example: "42|1500|100|Bo" → id 42,
    /// score 1500, name Bo. A short line or a non-numeric score throws and aborts the coroutine,
    /// leaving the previous rows in place.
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

    public static void ChangeUserNameInLoadedHighScores(string newName) {
        string userId = AllTime.getUserId();
        instance.StartCoroutine(instance.ChangeUserNameInLoadedHighScoresEnumerator(userId, newName));
    }

    /// <summary>
    /// Renames just the first row with the local id and redraws; when the player is not in the
    /// loaded list nothing happens.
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
    /// Entry index is page × rows + row. Example: 10 rows on page 1 show entries 10 to 19 as ranks
    /// 11 to 20; rows past the data keep their rank and an empty score.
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
                if (!string.IsNullOrEmpty(userId) && userId.Equals(hsUserId)) {
                    isMine = true;
                }
                label = hs[hsIndex].username;
                if (string.IsNullOrEmpty(label)) {
                    label = "Unknown";
                }
                // A 25-character name becomes its first 17 characters plus "...", 20 in all.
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
    /// Example: 10 rows and 20 entries on page 1: 20 &gt; 20 fails, so the page does not advance to
    /// an empty slice.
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

    IEnumerator ShowPrevHighscoresEnumerator() {
        if (highscoresCurrentPage > 0) {
            highscoresCurrentPage--;
            RefreshHighscoresTable();
        }
        yield return null;
    }


}
