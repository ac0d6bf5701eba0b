/*
 * Starts the Adjust SDK and its purchase add-on, then reports revenue, plain events and events
 * with parameters through Adjust.trackEvent. Init must run first with a non-empty token. Each
 * tracking method builds an AdjustEvent from a token and sends it, and keeps no state of its own
 * apart from the purchase event token.
 */
using System.Collections.Generic;
using UnityEngine;
using com.adjust.sdk;
using com.adjust.sdk.purchase;

class AdjustEventHelper
{
    public static void Init(string iOSAppToken, string googlePlayAppToken)
    {
        // Both configurations below are built from this one token.
        string appToken = googlePlayAppToken;
        AdjustEnvironment environment = AdjustEnvironment.Production;
        AdjustLogLevel logLevel = AdjustLogLevel.Suppress;
        ADJPEnvironment purchase_environment = ADJPEnvironment.Production;
        ADJPLogLevel purchase_logLevel = ADJPLogLevel.Error;

        // An empty token skips all setup: no GameObject is created and neither the SDK nor the
        // purchase add-on is started.
        if (appToken.Length > 0)
        {
            // Passing true as the third argument lets the Suppress log level set on the next line
            // take effect.
            AdjustConfig config = new AdjustConfig(appToken, environment, true);
            config.setLogLevel(logLevel);
            config.setSendInBackground(true);
            GameObject gameObject = new GameObject("Adjust");
            gameObject.AddComponent<Adjust>();
            Adjust.start(config);

            ADJPConfig purchaseConfig = new ADJPConfig(appToken, purchase_environment);
            purchaseConfig.SetLogLevel(purchase_logLevel);
            gameObject = new GameObject("AdjustPurchase");
            gameObject.AddComponent<AdjustPurchase>();
            AdjustPurchase.Init(purchaseConfig);
        }
    }

    private static string PURCHASE_EVENT_TOKEN = "YOUR_PURCHASE_EVENT_TOKEN";
    /// <summary>
    /// Revenue is set in the given currency code. A null or empty transactionId leaves the event
    /// without one, so (0.99, "USD") with the default argument sends revenue only.
    /// </summary>
    public static void TrackPurchaseEvent(double revenue, string currencyCode, string transactionId = "")
    {
        Debug.Log("Adjust Track Purchase Event. Revenue : " + revenue + ", Currency : " + currencyCode + ", Transaction ID : " + transactionId);
        AdjustEvent adjustEvent = new AdjustEvent(PURCHASE_EVENT_TOKEN);
        adjustEvent.setRevenue(revenue, currencyCode);
        if (transactionId != null && transactionId.Length > 0)
        {
            adjustEvent.setTransactionId(transactionId);
        }
        Adjust.trackEvent(adjustEvent);
    }

    public static void SendAdjustEvent(string eventToken)
    {
        Adjust.trackEvent(new AdjustEvent(eventToken));
    }

    /// <summary>
    /// Each dictionary entry becomes one callback parameter on the event. An empty dictionary sends
    /// the same event as the single-argument overload.
    /// </summary>
    public static void SendAdjustEvent(string eventToken, Dictionary<string, string> paramList)
    {
        AdjustEvent adjustEvent = new AdjustEvent(eventToken);
        foreach (KeyValuePair<string, string> param in paramList)
        {
            adjustEvent.addCallbackParameter(param.Key, param.Value);
        }
        Adjust.trackEvent(adjustEvent);
    }
}
