/*
 * Shows a modal text message with an optional title, and re-enables GameWindow's stump when
 * dismissed.
 */
using UnityEngine;
using UnityEngine.UI;

public class MessagePopUp : CommonPopUp<MessagePopUp> {

    public Text	messageText;
    public Text	titleText;

    public MessagePopUp() {}

    public void	ShowPopUp(string aMessage, string aTitle = null, float aDelay = 0f) {
        ShowPopUp(aDelay);
        messageText.text = aMessage;
        // A null title falls back to the literal "MESSAGE".
        titleText.text = aTitle == null ? "MESSAGE" : aTitle;
    }

    private void	Update() {
        if (Input.GetKeyDown(KeyCode.Escape)) {
            // Escape goes through ExitButton so the stump is re-enabled on both paths.
            ExitButton();
        }
    }

    public void ExitButton() {
        HidePopUp(0f);
        GameWindow.Instance.EnableStump();
    }
}
