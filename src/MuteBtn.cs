/*
 * Mute toggle shared by every scene: the state lives in a static field, is read from PlayerPrefs
 * once per run, and each click flips it, pauses or resumes all audio, swaps the button material
 * and writes it back.
 */
using UnityEngine;

public class MuteBtn : MonoBehaviour {

    public Material muteOffBtn;
    public Material muteOnBtn;
    private static bool _isMute = false;
    private static bool _isLoadedFirstTime = false;



    // Use this for initialization
    void Start() {

        if (!_isLoadedFirstTime) {
            // Later scenes skip this read and use the in-memory value, which processMute keeps in
            // step with PlayerPrefs.
            _isMute = PlayerPrefs.GetInt("mute", 0) == 1 ? true : false;
            _isLoadedFirstTime = true;
        }

        processMute();

    }

    // Update is called once per frame
    void Update() {

    }

    void OnMouseUpAsButton() {
        Debug.Log("Mute/Unmute APP");

        _isMute = !_isMute;

        processMute();
    }

    void processMute() {
        // Pausing the AudioListener silences every AudioSource at once.
        AudioListener.pause = _isMute;
        GetComponent<Renderer>().sharedMaterial = _isMute ? muteOnBtn : muteOffBtn;

        PlayerPrefs.SetInt("mute", _isMute ? 1 : 0);
    }
}
