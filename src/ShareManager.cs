using UnityEngine;

/// <summary>
/// When to offer the share pop-up and whether a share still pays. Same counting as RateUsManager
/// over share@first_trigger / share@next_trigger; a share pays share@coins for the first
/// share@coins_num shares (consumedCount), and the pop-up is no longer offered after that. The
/// four fields are kept in the save file.
/// </summary>
public class ShareManager : ELSingleton<ShareManager>
{
	public int consumedCount;
	public bool firstShowed;
	public int trigerCount;
	public bool readyToDisplay;

	public bool IsRewardAvailable
	{
		get { return this.consumedCount < ELSingleton<ApplicationLiveXmlSettings>.Instance.shareConfig.coinsNumber; }
	}

	public void Trigger()
	{
		if (!this.IsRewardAvailable)
		{
			return;
		}
		this.trigerCount++;
		int trigger = this.firstShowed ? ELSingleton<ApplicationLiveXmlSettings>.Instance.shareConfig.nextTrigger : ELSingleton<ApplicationLiveXmlSettings>.Instance.shareConfig.firstTrigger;
		if (this.trigerCount >= trigger)
		{
			this.readyToDisplay = true;
		}
		ELSingleton<ApplicationSettings>.Instance.Save();
	}

	public bool ShouldShow()
	{
		return this.IsRewardAvailable && this.readyToDisplay;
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

	/// <summary>
	/// Counts one share; true when this share pays share@coins.
	/// </summary>
	public bool Consume()
	{
		if (!this.IsRewardAvailable)
		{
			return false;
		}
		this.consumedCount++;
		ELSingleton<ApplicationSettings>.Instance.Save();
		return true;
	}
}
