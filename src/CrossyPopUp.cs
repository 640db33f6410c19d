/*
 * Popup for the cross mode. Escape and the exit button only close it. The cross button closes it,
 * turns cross mode on, and then either starts the next level or shows a thank-you popup when no
 * next level is set.
 */
using UnityEngine;

public class CrossyPopUp : CommonPopUp<CrossyPopUp>
{  	
	void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			// escape pressed
			HidePopUp();
		}
    }

    public void ExitButton()
	{
        HidePopUp();
    }

    public void CrossyButton()
    {
        HidePopUp();
        ELSingleton<ApplicationLevelsSettings>.Instance.SetCrossMode(true);

        // SetNextLevelInWorlds decides the branch: true leads into the game, false to the
        // thank-you popup.
        if (ELSingleton<ApplicationLevelsSettings>.Instance.levelSet.SetNextLevelInWorlds())
        {
            ELSingleton<ApplicationController>.Instance.ShowGameAfterConferenceMenu();
        }
        else
        {
            ELSingleton<ThankYouPopUp>.Instance.ShowPopUp();
        }
    }
}
