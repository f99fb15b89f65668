/*
 * Colours the nine level markers from AllTime's progress: markers before the current level as
 * collected, the current one as current and the rest as unavailable, plus a best-score label. The
 * array order level0 to level8 must match the box order in AllTime.
 */
using UnityEngine;

public class Levels : MonoBehaviour {

    public TextMesh bestScoreTextMesh;

    public ScenarioLevel level0;
    public ScenarioLevel level1;
    public ScenarioLevel level2;
    public ScenarioLevel level3;
    public ScenarioLevel level4;
    public ScenarioLevel level5;
    public ScenarioLevel level6;
    public ScenarioLevel level7;
    public ScenarioLevel level8;


    // Use this for initialization
    void Start() {
        bestScoreTextMesh.text = "Best Score " + AllTime.getBestScore();

        ScenarioLevel[] levels = new ScenarioLevel[] { level0, level1, level2, level3, level4, level5, level6, level7, level8 };

        int currentLevel = AllTime.getCurrentBoxLevel();
        // With all nine boxes completed the level is 9, past the last index; it is clamped to 8 so
        // the last marker shows as current and the loops stay in range.
        if (currentLevel + 1 > levels.Length) {
            currentLevel = levels.Length - 1;
        }

        //levels completed
        for (int i = 0; i < currentLevel; i++) {
            levels[i].updateToColected();
        }

        //current level
        levels[currentLevel].updateToCurrent();


        //rest of the levels
        for (int i = currentLevel + 1; i < levels.Length; i++) {
            levels[i].updateToUnavailable();
        }
    }

    // Update is called once per frame
    void Update() {

    }
}
