/*
 * Sends game telemetry to three analytics services at once: GameAnalytics, Unity Analytics and the
 * Facebook SDK. Each static method builds an event name or parameter dictionary from its arguments
 * and hands it to each service, so callers need no per-service code. Facebook calls run only once
 * FB reports it is initialized, while the other two services are called unconditionally.
 */
using System.Collections.Generic;
using Facebook.Unity;
using GameAnalyticsSDK;
using UnityEngine.Analytics;

public class AnalyticsAggregator
{
    public enum UIEvents
    {
        ButtonClicked,
        ScreenOpened,
        ScreenClosed
    }

    public enum Resources
    {
        Item,
        Gym,
        Coach,
        Trainer,
    }

    public static void RegisterUIEvent(MMAScreen_Type screen, UIEvents eventType, string buttonName = null)
    {
        // Enum arguments format by name, so a click gives a colon-joined key such as
        // UI:<screen>:ButtonClicked:Play, which is GameAnalytics' hierarchical design-event form.
        var eventKey = string.Format("UI:{0}:{1}", screen, eventType);
        if (buttonName != null) eventKey += ":" + buttonName;

        GameAnalytics.NewDesignEvent(eventKey);
        if (FB.IsInitialized) FB.LogAppEvent(eventKey, 1f);
        UnityEngine.Analytics.Analytics.CustomEvent(eventKey);
    }

    public static void RegisterCustomEvent(string name, Dictionary<string, float> param)
    {
        var paramObjDict = new Dictionary<string, object>();

        // Each parameter becomes its own GameAnalytics design event named name:key carrying the
        // value, while the other services get all parameters in one event; a null dictionary
        // throws here.
        foreach (var kvp in param)
        {
            paramObjDict.Add(kvp.Key, kvp.Value);
            GameAnalytics.NewDesignEvent(name + ":" + kvp.Key, kvp.Value);
        }

        if (FB.IsInitialized) FB.LogAppEvent(name, null, paramObjDict);
        UnityEngine.Analytics.Analytics.CustomEvent(name, paramObjDict);
    }

    public static void RegisterProgressionEvent(GAProgressionStatus status, string world, string mission, int score)
    {
        GameAnalytics.NewProgressionEvent(status, world, mission, score);
        var paramObjDict = new Dictionary<string, object>
        {
            {"world", world},
            {"mission", mission},
            {"score", score }
        };
        // Every status is reported to Unity and Facebook under the same finished_mission name, and
        // the score is also Facebook's summed value.
        UnityEngine.Analytics.Analytics.CustomEvent("finished_mission", paramObjDict);
        if (FB.IsInitialized) FB.LogAppEvent("finished_mission", score, paramObjDict);
    }

    public static void LogPurchase(float price, string currencyCode, string category, string item, string cartType, Dictionary<string,string> receiptData)
    {
        // The price goes to GameAnalytics in minor units, floored: 2.5 becomes 250 and 1.239
        // becomes 123. receiptData must contain both receipt and signature keys, or the indexer
        // throws before any service is called.
        GameAnalytics.NewBusinessEventGooglePlay(currencyCode, UnityEngine.Mathf.FloorToInt(price*100), category, item, cartType, receiptData["receipt"],
            receiptData["signature"]);

        UnityEngine.Analytics.Analytics.Transaction(item, (decimal)price, currencyCode, receiptData["receipt"],
            receiptData["signature"]);

        var data = new Dictionary<string, object>
        {
            {"category", category },
            {"item", item },
            {"cartType", cartType },
        };
        if (FB.IsInitialized) FB.LogPurchase(price, currencyCode, data);

        data.Add("currency", currencyCode);
        data.Add("price", price.ToString());
    }

    public static void LogResources(GAResourceFlowType type, string resource, float amount, string category, string itemId)
    {
        GameAnalytics.NewResourceEvent(type, resource, amount, category, itemId);
        var paramObjDict = new Dictionary<string, object>
        {
            {"transaction_type", (type == GAResourceFlowType.Source ? "income" : "spending")},
            {"resource_name", resource},
            {"amount", amount.ToString()},
            {"category", category},
            {"itemId", itemId}
        };
        UnityEngine.Analytics.Analytics.CustomEvent("resources_moved", paramObjDict);
        if (FB.IsInitialized) FB.LogAppEvent("resources_moved", null, paramObjDict);
    }

    public static void RegisterFunnelEvent(string funelName, Dictionary<string, object> paramObjDict)
    {
        var eventTag = funelName;
        if (paramObjDict != null)
        {
            foreach (var param in paramObjDict)
            {
                // Parameters are appended in dictionary enumeration order, so funnel tutorial with
                // step=3 yields the tag tutorial-step.3; a null dictionary leaves just the funnel
                // name.
                eventTag += "-" + param.Key + "." + param.Value;
            }
        }
        GameAnalytics.NewDesignEvent(eventTag);
        UnityEngine.Analytics.Analytics.CustomEvent(funelName, paramObjDict);
        if (FB.IsInitialized) FB.LogAppEvent(funelName, null, paramObjDict);
    }
}
