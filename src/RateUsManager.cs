using UnityEngine;

/// <summary>
/// When to offer the rate-it pop-up. Trigger (ConferenceWindow.StartPopUps) counts; the pop-up is due after
/// rate_it@first_trigger triggers, then after every rate_it@next_trigger more, until the player
/// has rated (consumed). The four fields are kept in the save file.
/// </summary>
public class RateUsManager : ELSingleton<RateUsManager>
{
	public bool consumed;
	public bool firstShowed;
	public int trigerCount;
	public bool readyToDisplay;

	public void Trigger()
	{
		if (this.consumed)
		{
			return;
		}
		this.trigerCount++;
		int trigger = this.firstShowed ? ELSingleton<ApplicationLiveXmlSettings>.Instance.rateItConfig.nextTrigger : ELSingleton<ApplicationLiveXmlSettings>.Instance.rateItConfig.firstTrigger;
		if (this.trigerCount >= trigger)
		{
			this.readyToDisplay = true;
		}
		ELSingleton<ApplicationSettings>.Instance.Save();
	}

	public bool ShouldShow()
	{
		return !this.consumed && this.readyToDisplay;
	}

	/// <summary>
	/// The pop-up has been shown: the count starts again towards next_trigger.
	/// </summary>
	public void Show()
	{
		this.firstShowed = true;
		this.readyToDisplay = false;
		this.trigerCount = 0;
		ELSingleton<ApplicationSettings>.Instance.Save();
	}

	public void Consume()
	{
		this.consumed = true;
		this.readyToDisplay = false;
		ELSingleton<ApplicationSettings>.Instance.Save();
	}
}
