using UnityEngine;
using Facebook.Unity;

/// <summary>
/// Settings from the menu: sound and music switches (saved), how to play, and Facebook log-out.
/// </summary>
public class SettingsPopUp : CommonPopUp<SettingsPopUp> {

    // Shown while the matching sound is muted.
    public GameObject soundOff;
    public GameObject musicOff;
    // Shown only while signed in to Facebook.
    public GameObject disconnectButton;

    public SettingsPopUp() {}

    public void ShowPopUp(float aDelay = 0f) {
        UpdateSwitches();
        base.ShowPopUp(aDelay);
    }

    private void Update() {
        if (Input.GetKeyDown(KeyCode.Escape)) {
            ExitButton();
        }
    }

    public void ExitButton() {
        HidePopUp(0f);
    }

    public void SoundButton() {
        AudioManager.Instance.sfxMute = !AudioManager.Instance.sfxMute;
        UpdateSwitches();
        ApplicationSettings.Instance.Save();
    }

    public void MusicButton() {
        AudioManager.Instance.musicMute = !AudioManager.Instance.musicMute;
        UpdateSwitches();
        ApplicationSettings.Instance.Save();
    }

    public void HowToPlayButton() {
        // HowToPlayPopUp's ExitButton reopens this pop-up.
        HidePopUp(0f);
        HowToPlayPopUp.Instance.ShowPopUp(0.5f);
    }

    public void DisconnectButton() {
        FacebookManager.Instance.FBDisconnect();
        MenuWindow.Instance.FBUpdate(true);
        UpdateSwitches();
    }

    private void UpdateSwitches() {
        soundOff.SetActive(AudioManager.Instance.sfxMute);
        musicOff.SetActive(AudioManager.Instance.musicMute);
        disconnectButton.SetActive(FB.IsInitialized && FB.IsLoggedIn);
    }
}
