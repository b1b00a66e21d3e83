// Stand-in for the MoPub SDK: an ad network that always fills; it answers on the next frame through MoPubManager's events, and keeps a log (Log) of the ads shown and the banner shown/hidden.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum MoPubAdPosition
{
    BottomCenter
}

public class MoPubMediationSetting : Dictionary<string, object>
{
    public MoPubMediationSetting(string networkName)
    {
        Add("network", networkName);
    }
}

public static class MoPub
{
    public static List<string> Log = new List<string>();
    public static bool BannerShown;
    // Set by the player's `skip`: the user closes the next rewarded video before its end.
    public static bool CloseNextVideoEarly;

    static MoPub()
    {
        Engine.OnReset += () =>
        {
            Log.Clear();
            BannerShown = false;
            CloseNextVideoEarly = false;
        };
    }

    // What the user sees goes to Log; every call goes to the player log.
    static void Record(string line)
    {
        Log.Add(line);
        Note(line);
    }

    static void Note(string line)
    {
        Debug.Log("MoPub: " + line);
    }

    public static void loadRewardedVideoPluginsForAdUnits(string[] adUnitIds)
    {
        Note("rewarded units " + string.Join(" ", adUnitIds));
    }

    public static void loadInterstitialPluginsForAdUnits(string[] adUnitIds)
    {
        Note("interstitial units " + string.Join(" ", adUnitIds));
    }

    public static void loadBannerPluginsForAdUnits(string[] adUnitIds)
    {
        Note("banner units " + string.Join(" ", adUnitIds));
    }

    public static void initializeRewardedVideo()
    {
        Note("rewarded initialized");
    }

    public static void requestRewardedVideo(string adUnitId, List<MoPubMediationSetting> mediationSettings,
        string keywords, double latitude, double longitude, string customerId)
    {
        // Keywords, location, customer id and mediation settings are ignored, and the load always
        // succeeds on the next frame; the SDK can report a failure here.
        Note("rewarded requested " + adUnitId);
        MoPubManager.Later(() => MoPubManager.RewardedVideoLoaded(adUnitId));
    }

    public static void requestInterstitialAd(string adUnitId, string keywords)
    {
        Note("interstitial requested " + adUnitId);
        MoPubManager.Later(() => MoPubManager.InterstitialLoaded(adUnitId));
    }

    public static void showRewardedVideo(string adUnitId)
    {
        Record("rewarded shown " + adUnitId);
        bool watched = !CloseNextVideoEarly;
        CloseNextVideoEarly = false;
        MoPubManager.Later(() =>
        {
            if (watched)
            {
                MoPubManager.RewardedVideoReceivedReward(adUnitId);
            }
            else
            {
                Record("rewarded closed before its end " + adUnitId);
            }
            MoPubManager.RewardedVideoClosed(adUnitId);
        });
    }

    public static void showInterstitialAd(string adUnitId)
    {
        Record("interstitial shown " + adUnitId);
        MoPubManager.Later(() =>
        {
            MoPubManager.InterstitialShown(adUnitId);
            MoPubManager.InterstitialDismissed(adUnitId);
        });
    }

    public static void createBanner(string adUnitId, MoPubAdPosition position)
    {
        BannerShown = true;
        Record("banner shown");
        // The ad unit and position are ignored, and the loaded banner always reports a height of
        // 50.
        MoPubManager.Later(() => MoPubManager.AdLoaded(50f));
    }

    public static void showBanner(string adUnitId, bool shouldShow)
    {
        BannerShown = shouldShow;
        Record(shouldShow ? "banner shown" : "banner hidden");
    }
}

// The SDK's event receiver; here also the object whose Update delivers the network's answers a frame later.
public class MoPubManager : MonoBehaviour
{
    public static event Action<string> onRewardedVideoLoadedEvent;
    public static event Action<string, string, float> onRewardedVideoReceivedRewardEvent;
    public static event Action<string> onRewardedVideoClosedEvent;
    /// <summary>
    /// The expired, failed-to-play, failed and clicked events are declared but never raised by this
    /// stub, so handlers on them never run, whereas the SDK raises them when an ad expires, fails
    /// or is clicked.
    /// </summary>
    public static event Action<string> onRewardedVideoExpiredEvent;
    public static event Action<string> onRewardedVideoFailedToPlayEvent;
    public static event Action<string> onRewardedVideoFailedEvent;
    public static event Action<string> onInterstitialLoadedEvent;
    public static event Action<string> onInterstitialFailedEvent;
    public static event Action<string> onInterstitialExpiredEvent;
    public static event Action<string> onInterstitialShownEvent;
    public static event Action<string> onInterstitialClickedEvent;
    public static event Action<string> onInterstitialDismissedEvent;
    public static event Action<string> onAdClickedEvent;
    public static event Action<float> onAdLoadedEvent;

    static MoPubManager receiver;
    static List<Action> pending = new List<Action>();

    static MoPubManager()
    {
        Engine.OnReset += () =>
        {
            onRewardedVideoLoadedEvent = null;
            onRewardedVideoReceivedRewardEvent = null;
            onRewardedVideoClosedEvent = null;
            onRewardedVideoExpiredEvent = null;
            onRewardedVideoFailedToPlayEvent = null;
            onRewardedVideoFailedEvent = null;
            onInterstitialLoadedEvent = null;
            onInterstitialFailedEvent = null;
            onInterstitialExpiredEvent = null;
            onInterstitialShownEvent = null;
            onInterstitialClickedEvent = null;
            onInterstitialDismissedEvent = null;
            onAdClickedEvent = null;
            onAdLoadedEvent = null;
            pending.Clear();
            receiver = null;
        };
    }

    internal static void Later(Action answer)
    {
        if (receiver == null)
        {
            GameObject holder = new GameObject("MoPubManager");
            holder.hideFlags = HideFlags.HideAndDontSave;
            DontDestroyOnLoad(holder);
            receiver = holder.AddComponent<MoPubManager>();
        }
        pending.Add(answer);
    }

    void Update()
    {
        List<Action> answers = new List<Action>(pending);
        pending.Clear();
        foreach (Action answer in answers)
        {
            answer();
        }
    }

    internal static void RewardedVideoLoaded(string adUnitId)
    {
        if (onRewardedVideoLoadedEvent != null)
        {
            onRewardedVideoLoadedEvent(adUnitId);
        }
    }

    internal static void RewardedVideoReceivedReward(string adUnitId)
    {
        if (onRewardedVideoReceivedRewardEvent != null)
        {
            // The reward is always labelled "reward" with amount 1, not the label and amount set
            // up for the ad unit in the SDK.
            onRewardedVideoReceivedRewardEvent(adUnitId, "reward", 1f);
        }
    }

    internal static void RewardedVideoClosed(string adUnitId)
    {
        if (onRewardedVideoClosedEvent != null)
        {
            onRewardedVideoClosedEvent(adUnitId);
        }
    }

    internal static void InterstitialLoaded(string adUnitId)
    {
        if (onInterstitialLoadedEvent != null)
        {
            onInterstitialLoadedEvent(adUnitId);
        }
    }

    internal static void InterstitialShown(string adUnitId)
    {
        if (onInterstitialShownEvent != null)
        {
            onInterstitialShownEvent(adUnitId);
        }
    }

    internal static void InterstitialDismissed(string adUnitId)
    {
        if (onInterstitialDismissedEvent != null)
        {
            onInterstitialDismissedEvent(adUnitId);
        }
    }

    internal static void AdLoaded(float height)
    {
        if (onAdLoadedEvent != null)
        {
            onAdLoadedEvent(height);
        }
    }
}
