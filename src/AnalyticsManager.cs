using System.Collections.Generic;
using UnityEngine;

public class AnalyticsManager: ELSingleton<AnalyticsManager>
{
    public string flurryIOSApiKey;
    public string flurryAndroidApiKey;
    public string appsFlyerDevKey;
    public string appsFlyerIOSAppId;
    public string appsFlyerAndroidAppId;
    public string amplitudeIOSApiKey;

    // Unity Methods

    private void Awake()
    {
        #if UNITY_IPHONE
        KHD.SingletonCrossSceneAutoCreate<KHD.FlurryAnalytics>.Instance.replicateDataToUnityAnalytics = false;
        #else
        KHD.SingletonCrossSceneAutoCreate<KHD.FlurryAnalytics>.Instance.replicateDataToUnityAnalytics = true;
        #endif
        KHD.SingletonCrossSceneAutoCreate<KHD.FlurryAnalytics>.Instance.StartSession(this.flurryIOSApiKey, this.flurryAndroidApiKey, true);

        // AppsFlyer
        AppsFlyer.setAppsFlyerKey(this.appsFlyerDevKey);
        #if UNITY_IPHONE
        AppsFlyer.setAppID(this.appsFlyerIOSAppId);
        #else
        AppsFlyer.setAppID(this.appsFlyerAndroidAppId);
        #endif
        AppsFlyer.init(this.appsFlyerDevKey, "AppsFlyerTrackerCallbacks");
    }

    // Methods
    public void Event(string aEventName, Dictionary<string, string> aDictionary = null)
    {
        // Flurry
        this.FlurryEvent(aEventName, aDictionary);

        // AppsFlyer
        this.AppsFlyerEvent(aEventName, aDictionary);

        if (ELSingleton<ApplicationSettings>.Instance.deploymentSettings.debug)
        {
            Debug.Log("Event: " + aEventName);

            if (aDictionary != null)
            {
                foreach (KeyValuePair<string, string> param in aDictionary)
                {
                    Debug.Log("Param: " + param.Key + " Value: " + param.Value);
                }
            }
        }
    }

    public void FlurryEvent(string aEventName, Dictionary<string, string> aDictionary = null)
    {
        if (aDictionary == null)
        {
            KHD.SingletonCrossSceneAutoCreate<KHD.FlurryAnalytics>.Instance.LogEvent(aEventName);
        }
        else
        {
            KHD.SingletonCrossSceneAutoCreate<KHD.FlurryAnalytics>.Instance.LogEventWithParameters(aEventName, aDictionary);
        }
    }

    public void FlurryAndroidTransactionEvent(string aProductName, string aProductId, int aQuantity, double aPrice, string aCurrency, string aTransactionId)
    {
        KHD.FlurryAnalyticsAndroid.LogPayment(aProductName, aProductId, aQuantity, aPrice, aCurrency, aTransactionId);
    }

    public void AppsFlyerEvent(string aEventName, Dictionary<string, string> aDictionary = null)
    {
        if (aDictionary == null)
        {
            Dictionary<string, string> tempDic = new Dictionary<string, string>();

            AppsFlyer.trackRichEvent(aEventName, tempDic);
        }
        else
        {
            AppsFlyer.trackRichEvent(aEventName, aDictionary);
        }
    }

    public void AmplitudeEvent(string aEventName)
    {
    }

    public string ConvertTime(float aTime)
    {
        return System.TimeSpan.FromSeconds((int)aTime).ToString();
    }
}
