// Stand-in for the IronSource ads SDK's IronSource agent (the SDK cannot be had here): ads load and "show" at once, firing IronSourceEvents inside the call.
using System;

public class IronSource
{
    private static readonly IronSource agent = new IronSource();

    private bool isInterstitialLoaded;

    public static IronSource Agent
    {
        get
        {
            return agent;
        }
    }

    public void onApplicationPause(bool isPaused)
    {
        Console.WriteLine("IronSource.onApplicationPause " + isPaused);
    }

    public void shouldTrackNetworkState(bool track)
    {
    }

    /// <summary>
    /// Rewarded videos are loaded at once: onRewardedVideoAvailabilityChangedEvent(true).
    /// </summary>
    public void init(string appKey, params string[] adUnits)
    {
        Console.WriteLine("IronSource.init " + string.Join(",", adUnits));
        IronSourceEvents.Fire(IronSourceEvents.rewardedVideoAvailabilityChanged, true);
    }

    /// <summary>
    /// Loads at once: onInterstitialAdReadyEvent. As init is compiled only for device builds, this
    /// also (re)announces the always-ready rewarded video: onRewardedVideoAvailabilityChangedEvent(true).
    /// </summary>
    public void loadInterstitial()
    {
        isInterstitialLoaded = true;
        IronSourceEvents.Fire(IronSourceEvents.interstitialAdReady);
        IronSourceEvents.Fire(IronSourceEvents.rewardedVideoAvailabilityChanged, true);
    }

    public void validateIntegration()
    {
        Console.WriteLine("IronSource.validateIntegration: stand-in");
    }

    /// <summary>
    /// Shows a loaded interstitial at once: opened, show succeeded, closed; it then needs a new
    /// loadInterstitial. Without one loaded: show failed.
    /// </summary>
    public void showInterstitial()
    {
        if (!isInterstitialLoaded)
        {
            Console.WriteLine("IronSource.showInterstitial: none loaded");
            IronSourceEvents.Fire(IronSourceEvents.interstitialAdShowFailed, new IronSourceError(509, "No ads to show"));
            return;
        }
        isInterstitialLoaded = false;
        Console.WriteLine("IronSource.showInterstitial");
        IronSourceEvents.Fire(IronSourceEvents.interstitialAdOpened);
        IronSourceEvents.Fire(IronSourceEvents.interstitialAdShowSucceeded);
        IronSourceEvents.Fire(IronSourceEvents.interstitialAdClosed);
    }

    /// <summary>
    /// The rewarded video is always available and is watched to the end at once: opened, started,
    /// ended, rewarded, closed.
    /// </summary>
    public void showRewardedVideo()
    {
        Console.WriteLine("IronSource.showRewardedVideo");
        IronSourceEvents.Fire(IronSourceEvents.rewardedVideoAdOpened);
        IronSourceEvents.Fire(IronSourceEvents.rewardedVideoAdStarted);
        IronSourceEvents.Fire(IronSourceEvents.rewardedVideoAdEnded);
        IronSourceEvents.Fire(IronSourceEvents.rewardedVideoAdRewarded, new IronSourcePlacement("DefaultRewardedVideo", "Virtual Item", 1));
        IronSourceEvents.Fire(IronSourceEvents.rewardedVideoAdClosed);
    }

    /// <summary>
    /// The offer wall is never initialized by the game and has no events here: only logged.
    /// </summary>
    public void showOfferwall()
    {
        Console.WriteLine("IronSource.showOfferwall: no offer wall");
    }
}

public class IronSourceConfig
{
    private static readonly IronSourceConfig instance = new IronSourceConfig();

    public static IronSourceConfig Instance
    {
        get
        {
            return instance;
        }
    }

    public void setClientSideCallbacks(bool status)
    {
    }
}

public static class IronSourceAdUnits
{
    public static string REWARDED_VIDEO = "rewardedvideo";
    public static string INTERSTITIAL = "interstitial";
}

public class IronSourceError
{
    private readonly int code;
    private readonly string description;

    public IronSourceError(int errorCode, string errorDescription)
    {
        code = errorCode;
        description = errorDescription;
    }

    public override string ToString()
    {
        return code + " : " + description;
    }
}

public class IronSourcePlacement
{
    private readonly string placementName;
    private readonly string rewardName;
    private readonly int rewardAmount;

    public IronSourcePlacement(string placementName, string rewardName, int rewardAmount)
    {
        this.placementName = placementName;
        this.rewardName = rewardName;
        this.rewardAmount = rewardAmount;
    }

    public override string ToString()
    {
        return placementName + " : " + rewardName + " : " + rewardAmount;
    }
}
