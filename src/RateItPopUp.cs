/*
 * Shows a rate-the-app popup whose first visit offers a coin reward. RateAction opens the store
 * page for the configured shop and pays the reward through CoinsManager the first time. It
 * animates the coin counter in every window that is active, then marks the reward consumed in
 * RateUsManager.
 */
using UnityEngine;
using UnityEngine.UI;

public class RateItPopUp : CommonPopUp<RateItPopUp> {
    public GameObject buttonNormal;
    public GameObject buttonCoins;

    public Text[] texts;

    public RateItPopUp() {}

    public void ShowPopUp(float aDelay = 0f) {
        // texts must hold at least six entries; entry 5 gets the configured reward amount inserted
        // into its localized template.
        texts[0].text = LanguageSettings.Instance.GetString(LanguageSettings.CONST_TEXT_MENU_RATE_IT);
        texts[1].text = LanguageSettings.Instance.GetString(121);
        texts[2].text = LanguageSettings.Instance.GetString(122);
        texts[3].text = LanguageSettings.Instance.GetString(122);
        texts[4].text = LanguageSettings.Instance.GetString(123);
        texts[5].text = string.Format(LanguageSettings.Instance.GetString(124), ApplicationLiveXmlSettings.Instance.rateItConfig.coins);

        // Exactly one of the two buttons is visible: the coin offer while the reward is unclaimed,
        // and the plain one afterwards.
        buttonCoins.SetActive(!RateUsManager.Instance.consumed);
        buttonNormal.SetActive(RateUsManager.Instance.consumed);

        RateUsManager.Instance.Show();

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

    public void RateButton() {
        HidePopUp(0f);
        RateAction();
    }

    public void LaterButton() {
        HidePopUp(0f);
    }

    public void RateAction() {
        // Amazon reuses androidAppId. Any other shop version opens nothing, but the reward below
        // still applies.
        if (ApplicationSettings.Instance.shopVersion == ShopVersion.GooglePlay) {
            Application.OpenURL("market://details?id=" + ApplicationLiveXmlSettings.Instance.rateItConfig.androidAppId);
        }
        else if (ApplicationSettings.Instance.shopVersion == ShopVersion.IOS) {
            Application.OpenURL("itms-apps://itunes.apple.com/app/id" + ApplicationLiveXmlSettings.Instance.rateItConfig.iosAppId + "?action=write-review");
        }
        else if (ApplicationSettings.Instance.shopVersion == ShopVersion.Amazon) {
            Application.OpenURL("amzn://apps/android?p=" + ApplicationLiveXmlSettings.Instance.rateItConfig.androidAppId);  
        }

        // Reading consumed before calling Consume() ensures the coins are paid only on the first
        // rating.
        if (!RateUsManager.Instance.consumed) {
            // The balance receives the full reward, while the animation is split. For a reward of
            // 200, each active counter adds 150 and 50 coins fly to its coin target.
            CoinsManager.Instance.AddCoins(ApplicationLiveXmlSettings.Instance.rateItConfig.coins);

            if (MenuWindow.Instance.isActiveAndEnabled) {
                MenuWindow.Instance.coinText.AddCoins(ApplicationLiveXmlSettings.Instance.rateItConfig.coins - 50); // Visual -50
                MenuWindow.Instance.coinsPod.ReleaseCoinsRadial(50, MenuWindow.Instance.transform.position, MenuWindow.Instance.coinTarget.transform.position);
            }
            if (GameWindow.Instance.isActiveAndEnabled) {
                GameWindow.Instance.scoreButton.AddCoins(ApplicationLiveXmlSettings.Instance.rateItConfig.coins - 50); // Visual -50
                GameWindow.Instance.coinPod.ReleaseCoinsRadial(50, GameWindow.Instance.transform.position, GameWindow.Instance.scoreButton.coinTarget.transform.position);
            }
            if (ConferenceWindow.Instance.isActiveAndEnabled) {
                ConferenceWindow.Instance.coinText.AddCoins(ApplicationLiveXmlSettings.Instance.rateItConfig.coins - 50); // Visual -50
                ConferenceWindow.Instance.coinsPod.ReleaseCoinsRadial(50, ConferenceWindow.Instance.transform.position, ConferenceWindow.Instance.coinTarget.transform.position);
            }
            if (LevelWindow.Instance.isActiveAndEnabled) {
                LevelWindow.Instance.coinText.AddCoins(ApplicationLiveXmlSettings.Instance.rateItConfig.coins - 50); // Visual -50
                LevelWindow.Instance.coinsPod.ReleaseCoinsRadial(50, LevelWindow.Instance.transform.position, LevelWindow.Instance.coinTarget.transform.position);
            }

            QuestManager.Instance.Increase(QuestManager.QuestType.GoodVibes, 1);
        }

        // Consume runs on every rating, so later visits show the plain button.
        RateUsManager.Instance.Consume();

        if (MenuWindow.Instance.isActiveAndEnabled) {
            MenuWindow.Instance.RateUsUpdate();
        }
    }
}
