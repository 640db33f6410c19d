/*
 * Escape just closes, while the exit button also reopens the settings popup half a second later.
 */
using UnityEngine;

public class HowToPlayPopUp : CommonPopUp<HowToPlayPopUp> {

    public HowToPlayPopUp() {}

    private void Update() {
        if (Input.GetKeyDown(KeyCode.Escape)) {
            HidePopUp(0f);
        }
    }

    public void ExitButton() {
        HidePopUp(0f);
        SettingsPopUp.Instance.ShowPopUp(0.5f);
    }
}
