using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Invites the player to share the game. While ShareManager still has rewards, a share pays
/// share@coins, shown with the same 50 flying coins as the rate-it reward.
/// </summary>
public class SharePopUp : CommonPopUp<SharePopUp> {

    public GameObject buttonNormal;
    public GameObject buttonCoins;

    public Text titleText;
    public Text coinsText;

    public SharePopUp() {}

    public void ShowPopUp(float aDelay = 0f) {
        titleText.text = LanguageSettings.Instance.GetString(LanguageSettings.CONST_TEXT_MENU_SHARE);
        coinsText.text = "+" + ApplicationLiveXmlSettings.Instance.shareConfig.coins.ToString();

        // Exactly one button shows: the coins variant while shares still pay.
        buttonCoins.SetActive(ShareManager.Instance.IsRewardAvailable);
        buttonNormal.SetActive(!ShareManager.Instance.IsRewardAvailable);

        ShareManager.Instance.Show();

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

    public void ShareButton() {
        HidePopUp(0f);
        ShareAction();
    }

    private void ShareAction() {
        // No share service is wired in; the share message (string 150) is only logged.
        Debug.Log("Share: " + LanguageSettings.Instance.GetString(LanguageSettings.CONST_TEXT_MENU_SHARE_MESSAGE));

        if (ShareManager.Instance.Consume()) {
            int coins = ApplicationLiveXmlSettings.Instance.shareConfig.coins;
            CoinsManager.Instance.AddCoins(coins);

            // The pop-up opens from the menu and from the conference window.
            if (MenuWindow.Instance.isActiveAndEnabled) {
                MenuWindow.Instance.coinText.AddCoins(coins - 50); // Visual -50
                MenuWindow.Instance.coinsPod.ReleaseCoinsRadial(50, MenuWindow.Instance.transform.position, MenuWindow.Instance.coinTarget.transform.position);
            }
            if (ConferenceWindow.Instance.isActiveAndEnabled) {
                ConferenceWindow.Instance.coinText.AddCoins(coins - 50); // Visual -50
                ConferenceWindow.Instance.coinsPod.ReleaseCoinsRadial(50, ConferenceWindow.Instance.transform.position, ConferenceWindow.Instance.coinTarget.transform.position);
            }
        }
    }
}
