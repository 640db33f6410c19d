/*
 * Shows the consent popup, which records consent and continues to the conference message.
 */
using UnityEngine;

public class GDPRPopUp : CommonPopUp<GDPRPopUp> {
    public GDPRPopUp() {}

    public void ConsentButton() {
        HidePopUp(0f);
        ApplicationController.Instance.ShowNewConferenceMessageAction();
        GDPRManager.Instance.GDPRConsume();
    }

    public void PrivacyButton() {
        // The policy address comes from the live settings, not from this class.
        Application.OpenURL(ApplicationLiveXmlSettings.Instance.urlConfig.privacyPolicy);
    }
}
