/*
 * Forwards game events to three analytics services: GameAnalytics design and resource events,
 * Mixpanel events with a property dictionary, and AppsFlyer rich events with string values. One
 * instance survives scene loads, and other scripts reach it through the static Instance, which
 * stays null until Awake has run. Apart from Awake, every method builds an event name or a set of
 * values from its arguments and makes one service call, keeping no state. In GameAnalytics design
 * event names, colons separate the levels of the event hierarchy.
 */
using System.Collections.Generic;
using UnityEngine;
using GameAnalyticsSDK;

public class OBMENO_Analytics : MonoBehaviour
{
    public static OBMENO_Analytics Instance;

    private void Awake()
    {
        // A second copy, for example when a scene holding this object loads again, destroys its
        // own GameObject and returns, so Instance still points to the first.
        if (Instance != null && Instance != this)
        {
            Destroy(gameObject);
            return;
        }
        else
        {
            DontDestroyOnLoad(gameObject);
            Instance = this;
        }
    }

    /*****************************
     * GameAnalytics: design events
    *******************************/

    public void DesignEvent_FirstTimeLaunch()
    {
        GameAnalytics.NewDesignEvent("FirstTimeLaunch");
    }

    /// <summary>
    /// Builds Tutorial:step:subStep and adds the label as a further part only when it is not empty.
    /// For example, (2, 1, "skip") gives Tutorial:2:1:skip, while (2, 1, null) or an empty label
    /// gives Tutorial:2:1.
    /// </summary>
    public void DesignEvent_Tutorial(int step, int subStep, string label)
    {
        string eventName = "Tutorial:" + step + ":" + subStep;
        if (!string.IsNullOrEmpty(label))
        {
            eventName = eventName + ":" + label;
        }
        GameAnalytics.NewDesignEvent(eventName);
    }

    public void DesignEvent_UnlockLevel(int level)
    {
        GameAnalytics.NewDesignEvent("UnlockLevel:" + level);
    }

    public void CustomEvent_Theme(bool dark)
    {
        GameAnalytics.NewDesignEvent("Theme:" + (dark ? "dark" : "light"));
    }

    public void PlayedGames(int score, int playedGames, bool tutorial)
    {
        // Splits the count by tutorial or normal play and sends the score as the event value. For
        // example, (120, 5, false) gives PlayedGames:game:5 with the value 120.
        GameAnalytics.NewDesignEvent("PlayedGames:" + (tutorial ? "tutorial" : "game") + ":" + playedGames, score);
    }

    public void PlayedAGameEvent(int score)
    {
        GameAnalytics.NewDesignEvent("PlayedAGame", score);
    }

    /*****************************
     * GameAnalytics: resource events
    *******************************/

    public void ResourcesEvent_Life(GAResourceFlowType flow, string currency, float amount, string itemType, string itemId)
    {
        // The four resource methods that take a flow type pass every argument through unchanged,
        // so the caller supplies the flow, currency and item names.
        GameAnalytics.NewResourceEvent(flow, currency, amount, itemType, itemId);
    }

    public void ResourcesEvent_RewardedDiamonds(GAResourceFlowType flow, string currency, float amount, string itemType, string itemId)
    {
        GameAnalytics.NewResourceEvent(flow, currency, amount, itemType, itemId);
    }

    public void ResourcesEvent_ReloadTriangles(GAResourceFlowType flow, string currency, float amount, string itemType, string itemId)
    {
        GameAnalytics.NewResourceEvent(flow, currency, amount, itemType, itemId);
    }

    public void ResourcesEvent_EarnedDiamonds(GAResourceFlowType flow, string currency, float amount, string itemType, string itemId)
    {
        GameAnalytics.NewResourceEvent(flow, currency, amount, itemType, itemId);
    }

    public void ResourcesEvent_PurchasedDiamonds(int amount)
    {
        // Counts a store purchase as a source of diamonds; the int amount widens to the float that
        // the call takes.
        GameAnalytics.NewResourceEvent(GAResourceFlowType.Source, Constants.GA_diamonds, amount, Constants.GA_purchase, "store");
    }

    public void ResourcesEvent_RewardedDiamondsPush(int amount)
    {
        GameAnalytics.NewResourceEvent(GAResourceFlowType.Source, Constants.GA_diamonds, amount, Constants.GA_reward, "push");
    }

    public void ResourcesEvent_RewardedDiamondsTutorial()
    {
        // Reports a fixed 250 diamonds as the tutorial reward, with no amount argument.
        GameAnalytics.NewResourceEvent(GAResourceFlowType.Source, Constants.GA_diamonds, 250, Constants.GA_reward, "tutorial");
    }

    /*****************************
     * Mixpanel
    *******************************/

    public void Mixapanel_GamePlayed(int score, float duration, int playedGames, int mode, bool watchedAd)
    {
        // Each Mixpanel method fills a new dictionary with distinct keys, because Add throws on a
        // repeated key, and passes it to Mixpanel.Track with the event name.
        Dictionary<string, object> properties = new Dictionary<string, object>();
        properties.Add("score", score);
        properties.Add("duration", duration);
        properties.Add("played games", playedGames);
        properties.Add("mode", mode);
        properties.Add("watched ad", watchedAd);
        Mixpanel.Track("Game Played", properties);
    }

    public void Mixpanel_BestScore(int bestScoreEasy, int bestScoreHard)
    {
        // The best scores of both modes go in one event, so callers pass the easy and hard values
        // together.
        Dictionary<string, object> properties = new Dictionary<string, object>();
        properties.Add("best score easy", bestScoreEasy);
        properties.Add("best score hard", bestScoreHard);
        Mixpanel.Track("Best Score", properties);
    }

    public void Mixpanel_InterstitialShown(string placement)
    {
        Dictionary<string, object> properties = new Dictionary<string, object>();
        properties.Add("placement", placement);
        Mixpanel.Track("Interstitial Shown", properties);
    }

    public void Mixpanel_Push(bool subscribed)
    {
        Dictionary<string, object> properties = new Dictionary<string, object>();
        properties.Add("subscribed", subscribed);
        Mixpanel.Track("Push", properties);
    }

    public void Mixpanel_RWWatched(string reward)
    {
        Dictionary<string, object> properties = new Dictionary<string, object>();
        properties.Add("reward", reward);
        Mixpanel.Track("RW Watched", properties);
    }

    public void Mixpanel_RemovedAds(bool removed)
    {
        Dictionary<string, object> properties = new Dictionary<string, object>();
        properties.Add("removed", removed);
        Mixpanel.Track("Removed Ads", properties);
    }

    /*****************************
     * AppsFlyer
    *******************************/

    public void Purchase(string currency, string price, string quantity, string contentType, string productId, string placement, double revenue)
    {
        // AppsFlyer takes only string values, so price and quantity arrive as text and only
        // revenue is converted here.
        Dictionary<string, string> eventValues = new Dictionary<string, string>();
        eventValues.Add("af_currency", currency);
        eventValues.Add("af_price", price);
        // The invariant culture keeps the decimal point, so 1.99 is sent as 1.99 even on devices
        // whose locale writes 1,99.
        eventValues.Add("af_revenue", revenue.ToString(System.Globalization.CultureInfo.InvariantCulture));
        eventValues.Add("af_quantity", quantity);
        eventValues.Add("af_content_type", contentType);
        eventValues.Add("af_content_id", productId);
        eventValues.Add("placement", placement);
        AppsFlyer.trackRichEvent("af_purchase", eventValues);
    }

    public void Banner_Impression()
    {
        // The ad events send an empty value dictionary, so only the event name is recorded.
        AppsFlyer.trackRichEvent("banner_impression", new Dictionary<string, string>());
    }

    public void Banner_Clicked()
    {
        AppsFlyer.trackRichEvent("banner_click", new Dictionary<string, string>());
    }

    public void Interstitial_Impression()
    {
        AppsFlyer.trackRichEvent("interstitial_impression", new Dictionary<string, string>());
    }

    public void Interstitial_Clicked()
    {
        AppsFlyer.trackRichEvent("interstitial_click", new Dictionary<string, string>());
    }

    public void Reward_Impression()
    {
        AppsFlyer.trackRichEvent("rewarded_impression", new Dictionary<string, string>());
    }
}
