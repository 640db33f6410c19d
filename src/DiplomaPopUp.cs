/*
 * Popup showing progress toward a diploma from the diploma manager's word counts. The collect
 * button appears only when the manager reports it full, and the coins button only when the
 * rewarded-video check passes. Escape, exit and collect all hide the popup and hand control back
 * to the game window, re-enabling its stump and cancelling the tutorial. Collect also tells the
 * manager to collect and rolls the diploma with 1.0 instead of 0.0.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class DiplomaPopUp : CommonPopUp<DiplomaPopUp>
{
	public Image barFill;
	public Text progressText;

	public CommonButton collectButton;
	public CommonButton coinsButton;
	void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			// escape pressed
			ExitButton();
		}
	}

	public void ShowPopUp(float aDelay = 0.0f)
	{
		base.ShowPopUp(aDelay);

		// The guard avoids dividing by zero; with WordsMax 0 the bar keeps its previous fill. For
		// example, 3 of 12 words gives a fill of 0.25.
		if (ELSingleton<DiplomaManager>.Instance.WordsMax > 0)
        {
			barFill.fillAmount = 1.0f * ELSingleton<DiplomaManager>.Instance.WordsCurrent / ELSingleton<DiplomaManager>.Instance.WordsMax;
		}

		progressText.text = String.Format("{0}/{1}", ELSingleton<DiplomaManager>.Instance.WordsCurrent, ELSingleton<DiplomaManager>.Instance.WordsMax);

		if (ELSingleton<DiplomaManager>.Instance.IsFull)
        {
            collectButton.gameObject.SetActive(true);
        }
		else
        {
            collectButton.gameObject.SetActive(false);
        }

        // The same call is made with true in CoinsButton; here false is passed, and the result
        // only decides whether the coins button appears and shows the configured coin reward.
        if (ELSingleton<AdsManager>.Instance.ShowRewardedVideoAdAtCoins(false))
        {
            coinsButton.gameObject.SetActive(true);
            coinsButton.Text = ELSingleton<ApplicationLiveXmlSettings>.Instance.rewardedVideoCoinsConfig.coins.ToString();
        }
        else
        {
            coinsButton.gameObject.SetActive(false);
        }

        // The stump is disabled only when the game window is active, since the popup may open over
        // other screens.
        if (ELSingleton<GameWindow>.Instance.isActiveAndEnabled)			
            ELSingleton<GameWindow>.Instance.stump.Disable();
	}

	public void ExitButton()
	{
        // The guard makes a second Escape or exit after the popup is already hidden do nothing, so
        // the game window calls are not repeated.
        if (isActiveAndEnabled)
        {
            HidePopUp();
            ELSingleton<GameWindow>.Instance.DiplomaRoll(0.0f);
            ELSingleton<GameWindow>.Instance.EnableStump();
            ELSingleton<GameWindow>.Instance.TutorialCancel(0.0f);
        }
    }

	public void CollectButton()
	{
		ELSingleton<DiplomaManager>.Instance.Collect();
		HidePopUp();
		ELSingleton<GameWindow>.Instance.DiplomaRoll(1.0f);
		ELSingleton<GameWindow>.Instance.EnableStump();
        ELSingleton<GameWindow>.Instance.TutorialCancel(0.0f);
    }

    public void CoinsButton()
    {
        // show ads
        if (ELSingleton<AdsManager>.Instance.ShowRewardedVideoAdAtCoins(true))
        {
            // The button is disabled and hidden only when the call returns true; otherwise it
            // stays available.
            coinsButton.Disable();
            coinsButton.Hide(0.0f);           
        }
    }
}
