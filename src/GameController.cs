/*
 * Shows the current username in an input field and, when the field is edited, applies a new name
 * through AllTime and both loaded leaderboard tables.
 */
using UnityEngine;
using UnityEngine.UI;


public class GameController : MonoBehaviour {
    [SerializeField]
    public InputField input;
    [SerializeField]
    public Text infoLabel;



    public void Start() {
        infoLabel.color = Color.black;
        infoLabel.text = "Click on name to change it";
        input.text = AllTime.getUsername();
    }

    /// <summary>
    /// Empty input restores the stored name, an unchanged name only resets the hint, and any other
    /// name is applied once, after which the field is disabled.
    /// </summary>
    public void UsernameChanged() {
        string newUsername = input.text;

        if (string.IsNullOrEmpty(newUsername)) {
            input.text = AllTime.getUsername();
            infoLabel.text = "Click on name to change it";
        } else if (newUsername.Equals(AllTime.getUsername())) {
            infoLabel.text = "Click on name to change it";
        } else {
            ApplyChangedUsername(newUsername);
            infoLabel.text = "Name changed";

            input.enabled = false;
        }
    }

    /// <summary>
    /// AllTime stores and uploads the name; the two tables then rename the local player's loaded
    /// row so it shows at once.
    /// </summary>
    private void ApplyChangedUsername(string newUsername) {
        AllTime.changeUsername(newUsername);
        Highscores.ChangeUserNameInLoadedHighScores(newUsername);
        Highlevels.ChangeUserNameInLoadedHighScores(newUsername);
    }

}
