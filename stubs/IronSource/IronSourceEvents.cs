// Stand-in for the IronSource ads SDK's IronSourceEvents (the SDK cannot be had here): the static events the game subscribes to, fired by the stand-in IronSource agent.
using System;

public static class IronSourceEvents
{
    internal static Action interstitialAdReady;
    internal static Action<IronSourceError> interstitialAdLoadFailed;
    internal static Action interstitialAdShowSucceeded;
    internal static Action<IronSourceError> interstitialAdShowFailed;
    internal static Action interstitialAdClicked;
    internal static Action interstitialAdOpened;
    internal static Action interstitialAdClosed;
    internal static Action rewardedVideoAdOpened;
    internal static Action rewardedVideoAdClosed;
    internal static Action<bool> rewardedVideoAvailabilityChanged;
    internal static Action rewardedVideoAdStarted;
    internal static Action rewardedVideoAdEnded;
    internal static Action<IronSourcePlacement> rewardedVideoAdRewarded;
    internal static Action<IronSourceError> rewardedVideoAdShowFailed;
    internal static Action<IronSourcePlacement> rewardedVideoAdClicked;

    public static event Action onInterstitialAdReadyEvent { add { interstitialAdReady += value; } remove { interstitialAdReady -= value; } }
    public static event Action<IronSourceError> onInterstitialAdLoadFailedEvent { add { interstitialAdLoadFailed += value; } remove { interstitialAdLoadFailed -= value; } }
    public static event Action onInterstitialAdShowSucceededEvent { add { interstitialAdShowSucceeded += value; } remove { interstitialAdShowSucceeded -= value; } }
    public static event Action<IronSourceError> onInterstitialAdShowFailedEvent { add { interstitialAdShowFailed += value; } remove { interstitialAdShowFailed -= value; } }
    public static event Action onInterstitialAdClickedEvent { add { interstitialAdClicked += value; } remove { interstitialAdClicked -= value; } }
    public static event Action onInterstitialAdOpenedEvent { add { interstitialAdOpened += value; } remove { interstitialAdOpened -= value; } }
    public static event Action onInterstitialAdClosedEvent { add { interstitialAdClosed += value; } remove { interstitialAdClosed -= value; } }
    public static event Action onRewardedVideoAdOpenedEvent { add { rewardedVideoAdOpened += value; } remove { rewardedVideoAdOpened -= value; } }
    public static event Action onRewardedVideoAdClosedEvent { add { rewardedVideoAdClosed += value; } remove { rewardedVideoAdClosed -= value; } }
    public static event Action<bool> onRewardedVideoAvailabilityChangedEvent { add { rewardedVideoAvailabilityChanged += value; } remove { rewardedVideoAvailabilityChanged -= value; } }
    public static event Action onRewardedVideoAdStartedEvent { add { rewardedVideoAdStarted += value; } remove { rewardedVideoAdStarted -= value; } }
    public static event Action onRewardedVideoAdEndedEvent { add { rewardedVideoAdEnded += value; } remove { rewardedVideoAdEnded -= value; } }
    public static event Action<IronSourcePlacement> onRewardedVideoAdRewardedEvent { add { rewardedVideoAdRewarded += value; } remove { rewardedVideoAdRewarded -= value; } }
    public static event Action<IronSourceError> onRewardedVideoAdShowFailedEvent { add { rewardedVideoAdShowFailed += value; } remove { rewardedVideoAdShowFailed -= value; } }
    public static event Action<IronSourcePlacement> onRewardedVideoAdClickedEvent { add { rewardedVideoAdClicked += value; } remove { rewardedVideoAdClicked -= value; } }

    /// <summary>
    /// Calls each handler in subscription order, skipping handlers whose object has been destroyed
    /// (Unity's fake null): the game subscribes with no unsubscribe, so handlers of objects gone
    /// with a scene would otherwise still run.
    /// </summary>
    internal static void Fire(Action handlers)
    {
        if (handlers == null)
        {
            return;
        }
        foreach (Action handler in handlers.GetInvocationList())
        {
            if (IsAlive(handler))
            {
                handler();
            }
        }
    }

    internal static void Fire<T>(Action<T> handlers, T argument)
    {
        if (handlers == null)
        {
            return;
        }
        foreach (Action<T> handler in handlers.GetInvocationList())
        {
            if (IsAlive(handler))
            {
                handler(argument);
            }
        }
    }

    private static bool IsAlive(Delegate handler)
    {
        UnityEngine.Object target = handler.Target as UnityEngine.Object;
        return !(handler.Target is UnityEngine.Object) || target != null;
    }
}
