// Stand-in for the KHD Flurry analytics plug-in (namespace KHD; the SDK cannot be had here): each call is logged to standard output.
using System;
using System.Collections.Generic;
using System.Linq;

namespace KHD
{
    /// <summary>
    /// The plug-in's auto-created singleton; here a plain object made on first use.
    /// </summary>
    public class SingletonCrossSceneAutoCreate<T> where T : class, new()
    {
        private static T instance;

        public static T Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new T();
                }
                return instance;
            }
        }
    }

    public class FlurryAnalytics : SingletonCrossSceneAutoCreate<FlurryAnalytics>
    {
        public bool replicateDataToUnityAnalytics;

        public void StartSession(string iOSApiKey, string androidApiKey, bool sendErrorsToFlurry)
        {
            Console.WriteLine("Flurry.StartSession");
        }

        public void LogEvent(string eventName)
        {
            Console.WriteLine("Flurry.LogEvent " + eventName);
        }

        public void LogEventWithParameters(string eventName, Dictionary<string, string> parameters)
        {
            Console.WriteLine("Flurry.LogEvent " + eventName + " " + string.Join(", ", parameters.Select(p => p.Key + "=" + p.Value)));
        }
    }

    public static class FlurryAnalyticsAndroid
    {
        public static void LogPayment(string productName, string productId, int quantity, double price, string currency, string transactionId)
        {
            Console.WriteLine("Flurry.LogPayment " + productName + " " + productId + " x" + quantity + " " + price + " " + currency + " " + transactionId);
        }
    }
}
