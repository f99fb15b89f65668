/*
 * Keeps the player's progress for the whole run in static fields: the scenario boxes (nine when
 * created fresh), username, user id and best score. The first Awake loads all of them from disk
 * and PlayerPrefs, keeps its object across scenes and sends the best score and box level to two
 * leaderboard servers. After a game, callers run updateBestScoreWithEndOfGameSummary and
 * updateCurrentBoxWithEndOfGameSummary, which fold the GameSummary result into this state, write
 * it back and upload it. Uploads run as coroutines on the kept instance, so Awake must have run
 * before any upload is started.
 */
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;
using System;

public class AllTime : MonoBehaviour {

    #region Singleton
    private static AllTime instance;

    /// <summary>
    /// The loads run before the two uploads so the servers get the stored id, name and score rather
    /// than the field defaults; copies of this object in later scenes skip the whole block because
    /// firstTimeLoaded is static.
    /// </summary>
    private void Awake() {
        if (!firstTimeLoaded) {
            // Only the first copy is kept across scenes, so only it runs the uploads.
            instance = this;
            loadBoxesFromStore();
            loadUsernameFromStore();
            loadBestScoreFromStore();
            loadUserIdFromStore();
            firstTimeLoaded = true;
            DontDestroyOnLoad(transform.gameObject);

            //Send highscore and highlevels to server
            saveBestScoreToHighscoresServer();
            saveBoxLevelToHighscoresServer();
        }
    }
    #endregion

    //storage keys
    private const string STORE_KEY_USERNAME = "username";
    private const string STORE_KEY_USER_ID = "userid";
    private const string STORE_KEY_HIGHSCORE = "highscore";

    
    

    /// <summary>
    /// Static, so it survives scene loads and stops later Awake calls from loading and uploading
    /// again.
    /// </summary>
    private static bool firstTimeLoaded = false;
    /// <summary>
    /// Set to true only when no box file existed at load time; an unreadable file does not set it.
    /// </summary>
    public static bool firstTimeEverPlayed = false;

    /// <summary>
    /// Order matters: getCurrentBox and getCurrentBoxLevel walk the list from the front and stop at
    /// the first unfinished box.
    /// </summary>
    private static List<ScenarioBox> _boxes;

    private static string _username = "Unknown";
    /// <summary>
    /// Holds this default only until loadUserIdFromStore runs in the first Awake.
    /// </summary>
    private static string _userId = "0000000";


    private static int _bestScore;




    /// <summary>
    /// Replaces the whole list with fresh boxes, dropping any progress; used both on first play and
    /// when the saved file cannot be read.
    /// </summary>
    private static void createBoxes() {
        _boxes = new List<ScenarioBox>();

        _boxes.Add(ScenarioBoxCreator.createW0B0());
        _boxes.Add(ScenarioBoxCreator.createW0B1());
        _boxes.Add(ScenarioBoxCreator.createW0B2());
        _boxes.Add(ScenarioBoxCreator.createW0B3());
        _boxes.Add(ScenarioBoxCreator.createW0B4());
        _boxes.Add(ScenarioBoxCreator.createW0B5());
        _boxes.Add(ScenarioBoxCreator.createW0B6());
        _boxes.Add(ScenarioBoxCreator.createW0B7());
        _boxes.Add(ScenarioBoxCreator.createW0B8());
    }

    /// <summary>
    /// Returns the first box that is not completed, or the last box when all are completed.
    /// Example: boxes 0 and 1 completed, box 2 not → box 2. It returns null only when the list is
    /// empty.
    /// </summary>
    public static ScenarioBox getCurrentBox() {
        ScenarioBox currentBox = null;
        ScenarioBox lastCompletedBox = null;

        foreach (ScenarioBox box in _boxes) {
            if (box.isCompleted()) {
                lastCompletedBox = box;
            } else {
                currentBox = box;
                break;
            }
        }

        if (currentBox == null) {
            //all completed, return last
            currentBox = lastCompletedBox;
        }

        return currentBox;
    }

    /// <summary>
    /// Counts completed boxes from the front until the first unfinished one, which gives the
    /// zero-based index of the current box. Example: boxes 0 and 1 completed → 2. With all nine
    /// completed it returns 9, one past the last index, and Levels clamps that value.
    /// </summary>
    public static int getCurrentBoxLevel() {
        int index = 0;

        foreach (ScenarioBox box in _boxes) {
            if (!box.isCompleted()) {
                break;
            }

            index++;
        }

        return index;
    }

    public static string getUserId() {
        return _userId;
    }

    public static string getUsername() {
        return _username;
    }

    public static int getBestScore() {
        return _bestScore;
    }

    /// <summary>
    /// Only a strictly higher score is stored and uploaded; an equal score changes nothing.
    /// </summary>
    public static void updateBestScoreWithEndOfGameSummary() {
        if (_bestScore < GameSummary.getPoints()) {
            _bestScore = GameSummary.getPoints();
            saveBestScoreToStore();
            saveBestScoreToHighscoresServer();
        }
    }

    /// <summary>
    /// The level is read inside saveBoxLevelToHighscoresServer and the analytics call after the
    /// events are updated, so a box finished by this game already counts as done. Example:
    /// finishing box 2 sends level 4 to the server and 3 to analytics.
    /// </summary>
    public static void updateCurrentBoxWithEndOfGameSummary() {
        ScenarioBox currentBox = getCurrentBox();
        if(currentBox != null) {
            foreach (AbstractScenarioEvent scenarioEvent in currentBox.getEvents()) {
                scenarioEvent.updateEvent();
            }
            saveBoxesToStore();
            saveBoxLevelToHighscoresServer();
            sentGameOverEventToAnalytics();
        }
    }

    /// <summary>
    /// File.Create truncates any old file, so each save fully replaces the list. The finally
    /// releases the handle even if Serialize throws, and the exception still reaches the caller.
    /// </summary>
    private static void saveBoxesToStore() {
        FileStream file = null;

        try {
            file = File.Create(Application.persistentDataPath + "/playerBoxes.dat");
            BinaryFormatter bf = new BinaryFormatter();
            bf.Serialize(file, _boxes);
        } finally {
            if (file != null) {
                file.Close();
            }
        }
    }

    private static void sentGameOverEventToAnalytics() {
        int boxLevel = getCurrentBoxLevel();
        string eventName = "gameOver";
        Dictionary<string, object> eventProperties = new Dictionary<string, object>();
        eventProperties.Add("currentBoxLevel", boxLevel);
        Analytics.CustomEvent(eventName, eventProperties);
    }

    /// <summary>
    /// A file that fails to deserialize is replaced in memory by fresh boxes; the bad file stays on
    /// disk until the next saveBoxesToStore.
    /// </summary>
    private static void loadBoxesFromStore() {
        //read persisted boxes
        if (File.Exists(Application.persistentDataPath + "/playerBoxes.dat")) {
            FileStream file = null;
            try {
                file = File.Open(Application.persistentDataPath + "/playerBoxes.dat", FileMode.Open);
                BinaryFormatter bf = new BinaryFormatter();

                _boxes = (List<ScenarioBox>)bf.Deserialize(file);
            } catch (Exception e) {
                Debug.Log("error loading boxes: " + e.Message);
                createBoxes();
            } finally {
                if (file != null) {
                    file.Close();
                }
            }
        } else { //no persisted boxes, create new ones
            firstTimeEverPlayed = true;
            createBoxes();
        }
    }

    /// <summary>
    /// On first run the score starts at 0 and is written at once, so later runs find the key.
    /// </summary>
    private static void loadBestScoreFromStore() {
        if (PlayerPrefs.HasKey(STORE_KEY_HIGHSCORE)) {
            _bestScore = PlayerPrefs.GetInt(STORE_KEY_HIGHSCORE);
        } else {
            _bestScore = 0;
            saveBestScoreToStore();
        }
    }

    private static void loadUsernameFromStore() {
        if (PlayerPrefs.HasKey(STORE_KEY_USERNAME)) {
            _username = PlayerPrefs.GetString(STORE_KEY_USERNAME);
        } else {
            // Next's upper bound is exclusive, so names run from User1000 to User9998.
            string username = "User" + new System.Random().Next(1000, 9999);
            PlayerPrefs.SetString(STORE_KEY_USERNAME, username);
            _username = username;
        }
    }

    private static void loadUserIdFromStore() {
        if (PlayerPrefs.HasKey(STORE_KEY_USER_ID)) {
            _userId = PlayerPrefs.GetString(STORE_KEY_USER_ID);
        } else {
            // Hashing the current time gives a signed int; removing the minus sign leaves digits
            // only. Example: a hash of -123456 becomes "123456".
            string userId = System.DateTime.Now.GetHashCode().ToString();
            userId = userId.Replace("-", string.Empty);
            PlayerPrefs.SetString(STORE_KEY_USER_ID, userId);
            _userId = userId;
        }
    }

    /// <summary>
    /// Sends both entries again with the new name so the server rows carry it; the local tables are
    /// updated separately by the caller.
    /// </summary>
    public static void changeUsername(string newUsername) {
        _username = newUsername;
        PlayerPrefs.SetString(STORE_KEY_USERNAME, newUsername);
        saveBestScoreToHighscoresServer();
        saveBoxLevelToHighscoresServer();
    }

    private static void saveBestScoreToStore() {
        PlayerPrefs.SetInt(STORE_KEY_HIGHSCORE, _bestScore);
    }

    private static void saveBestScoreToHighscoresServer() {
        instance.StartCoroutine(instance.UploadNewHighscoreEnumerator(_userId, _username, _bestScore));
    }

    IEnumerator UploadNewHighscoreEnumerator(string userId, string username, int score) {
        // Path is base, private code, "/add/", escaped id, score, "/100/", escaped name; escaping
        // keeps spaces or slashes in a name from breaking the path.
        WWW www = new WWW(Highscores.WEB_URL + Highscores.PRIVATE_CODE + "/add/" + WWW.EscapeURL(userId) + "/" + score + "/100/" + WWW.EscapeURL(username));
        yield return www;

        // The result is only logged; a failed upload is not retried.
        if (string.IsNullOrEmpty(www.error)) {
            print("Upload Successful");
        } else {
            print("Error uploading" + www.error);
        }
    }



    //---HighLevels----
    private static void saveBoxLevelToHighscoresServer() {
        int boxLevel = getCurrentBoxLevel() + 1; //use 1 based level in server
        instance.StartCoroutine(instance.saveBoxLevelToHighscoresServerEnumerator(_userId, _username, boxLevel));
    }

    IEnumerator saveBoxLevelToHighscoresServerEnumerator(string userId, string username, int boxLevel) {
        // Same request shape as the score upload, with the 1-based box level in the score
        // position.
        WWW www = new WWW(Highlevels.WEB_URL + Highlevels.PRIVATE_CODE + "/add/" + WWW.EscapeURL(userId) + "/" + boxLevel + "/100/" + WWW.EscapeURL(username));
        yield return www;

        if (string.IsNullOrEmpty(www.error)) {
            print("Upload Successful");
        } else {
            print("Error uploading" + www.error);
        }
    }


}
