/*
 * Shows ads for the game through the MoPub plugin. Awake keeps one persistent instance and reads
 * the test-mode and no-ads flags. Start subscribes to MoPub events and requests rewarded videos
 * and interstitials, and Update requests the banner once Main or Game is active. The load
 * callbacks collect ready ad unit ids into two lists. The show methods take the first id, clear
 * the list, and rely on the shown, closed and failed callbacks to request again. Interstitials are
 * gated by a 30-second timer advanced in Update. A resume after a pause of at least a minute shows
 * one, unless an ad or ad click caused the pause.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using System.Linq.Expressions;
using UnityEngine.SceneManagement;

public class AdsManager : MonoBehaviour
{
    /// <summary>
    /// Singleton set in Awake; a later copy destroys its own GameObject, so the first instance and
    /// its event subscriptions stay in place.
    /// </summary>
    public static AdsManager Instance;

    /// <summary>
    /// Filled by onRewardedVideoLoadedEvent; IsRewardedVideoLoaded treats any entry as ready, and
    /// ShowRewardedVideo takes index 0 and then clears the list.
    /// </summary>
    public List<string> rewardedVideoAdUnitsLoaded = new List<string>();
    /// <summary>
    /// Filled by onInterstitialLoaded; emptied whenever an interstitial is shown, fails, expires or
    /// is requested again.
    /// </summary>
    public List<string> interstitialAdUnitsLoaded = new List<string>();

    /// <summary>
    /// Deduplicated unions of the dictionary values, built in InitializeMopub; the fetch loops
    /// request nothing until then.
    /// </summary>
    private string[] allRewardedVideoAdUnits;
    private string[] allInterstitialAdUnits;
    private string[] allBannerAdUnits;
    private List<MoPubMediationSetting> mediationSettings = new List<MoPubMediationSetting>();
    /// <summary>
    /// False until FetchBanners creates the native banners; ShowBanner uses it to choose between
    /// creating and toggling visibility, and OnApplicationPause does nothing while it is false.
    /// </summary>
    private bool bannerCreated = false;

    /// <summary>
    /// Persisted purchase flag: 0 keeps ads on, and any other value turns off banners and
    /// interstitials but not rewarded videos.
    /// </summary>
    private int noAds;

    private bool testMopub;

    public bool TestMopub
    {
        get
        {
            return testMopub;
        }
    }

    private bool fetchedBanner;
    /// <summary>
    /// Cooldown for showInterstitial; it starts false, so that method shows nothing in the first 30
    /// seconds, and every interstitial or end-game ad resets it.
    /// </summary>
    private bool canShowInterstitial;
    private float count;

    private DateTime pauseTime;
    private DateTime resumeTime;

    /// <summary>
    /// Set when an ad is shown or clicked, since that sends the app to the background; the next
    /// resume then skips the resume interstitial.
    /// </summary>
    private bool notInterstitialToShowOnResume;
    /// <summary>
    /// When true, the next rewarded success sends no reward message to the dialogs; set by the
    /// end-game path that plays a video in place of an interstitial.
    /// </summary>
    private bool notDiamondsOnRW;

    Dictionary<string, string[]> _rewardedVideoDict = new Dictionary<string, string[]>()
    {
        {"Rewarded", new string[] {"YOUR_REWARDED_AD_UNIT_ID"} }
    };
    
    /// <summary>
    /// Test dictionaries replace the live ones in InitializeMopub when test mode is on.
    /// </summary>
    Dictionary<string, string[]> _rewardedVideoDictTest = new Dictionary<string, string[]>()
    {
        {"Rewarded", new string[] {"YOUR_TEST_REWARDED_AD_UNIT_ID"} }
    };
    Dictionary<string, string[]> _interstitialDict = new Dictionary<string, string[]>()
    {
        {"Interstitial", new string[]{"YOUR_INTERSTITIAL_AD_UNIT_ID"} }
    };
    Dictionary<string, string[]> _interstitialDictTest = new Dictionary<string, string[]>()
    {
        {"Interstitial", new string[]{"YOUR_TEST_INTERSTITIAL_AD_UNIT_ID"} }
    };
    /// <summary>
    /// ShowBanner and HideBanner read only the first id under the "Banner" key, so that key must
    /// exist with at least one id.
    /// </summary>
    Dictionary<string, string[]> _bannerDict = new Dictionary<string, string[]>()
    {
        {"Banner", new string[]{"YOUR_BANNER_AD_UNIT_ID"} }
    };
    Dictionary<string, string[]> _bannerDictTest = new Dictionary<string, string[]>()
    {
        {"Banner", new string[]{"YOUR_TEST_BANNER_AD_UNIT_ID"} }
    };

    private void Awake()
    {
        if (Instance != null && Instance != this)
        {
            Destroy(this.gameObject);
            return;
        }
        else
        {
            Instance = this;
        }
        DontDestroyOnLoad(gameObject);

        // Only a stored 1 enables test mode; a missing key defaults to 0 and uses live ad units.
        if (PlayerPrefs.GetInt("MNT_tstA546", 0) == 1)
        {
            Debug.Log("Testing ADS");
            testMopub = true;
        }
        else
        {
            Debug.Log("NOT Testing ADS");
            testMopub = false;
        }
        // Read once here; afterwards only SetNoAds changes it.
        noAds = SecurePlayerPrefs.GetInt("noA", "YOUR_SECURE_PREFS_PASSWORD");
        canShowInterstitial = false;
        count = 0;
        fetchedBanner = false;
        bannerCreated = false;
        Screen.orientation = ScreenOrientation.Portrait;
        notInterstitialToShowOnResume = false;
        notDiamondsOnRW = false;
    }

    void Start()
    {
        if (noAds == 0)
        {
            // Reports false to the removed-ads analytics call when ads are on.
            OBMENO_Analytics.Instance.Mixpanel_RemovedAds(false);
        }

        InitializeMopub();

        if (testMopub)
        {
            // In test mode the AllDialogs instance is sent ShowTestAds by name.
            AllDialogs.instance.SendMessage("ShowTestAds");
        }
    }

    void Update()
    {
        if (!canShowInterstitial)
        {
            count += Time.deltaTime;
            // Example: at 60 frames per second each frame adds about 0.0167, so the gate reopens
            // after roughly 1,800 frames; count restarts at 0 for the next cooldown.
            if (count > 30)
            {
                count = 0;
                canShowInterstitial = true;
            }
        }

        if (!fetchedBanner)
        {
    
            if (SceneManager.GetActiveScene().name == "Main" || SceneManager.GetActiveScene().name == "Game")
            {
                // Set even under no-ads, so this scene check runs only until the first match.
                fetchedBanner = true;
                if (!IsNoAds())
                {
                    ShowBanner();
                }
            }
        }
    }

    /// <summary>
    /// HideBanner runs before noAds becomes 1, because HideBanner does nothing once the flag is
    /// set; the guard makes the purchase take effect once.
    /// </summary>
    void SetNoAds()
    {
        if (noAds == 0)
        {
            Debug.Log("NO ADS PURCHASED");
            HideBanner();
            SecurePlayerPrefs.SetInt("noA", 1, "YOUR_SECURE_PREFS_PASSWORD");
            noAds = 1;
            OBMENO_Analytics.Instance.Mixpanel_RemovedAds(true);
        }
    }

    public bool IsNoAds()
    {
        return GetIfNOAds();
    }

    /// <summary>
    /// Any nonzero stored value counts as no-ads.
    /// </summary>
    bool GetIfNOAds()
    {
        if (noAds == 0)
        { 
            return false;
        }
        else
        {
            return true;
        }
    }

    void InitializeMopub()
    {
        // Rewarded video events
        MoPubManager.onRewardedVideoLoadedEvent += onRewardedVideoLoadedEvent;
        // The reward label and amount are discarded; only the ad unit id reaches
        // onRewardedVideoSucceed.
        MoPubManager.onRewardedVideoReceivedRewardEvent += (adUnitId, label, amount) => onRewardedVideoSucceed(adUnitId);
        MoPubManager.onRewardedVideoClosedEvent += onRewardedVideoClosed;
        MoPubManager.onRewardedVideoExpiredEvent += onRewardedVideoExpired;
        MoPubManager.onRewardedVideoFailedToPlayEvent += onRewardedVideoFailedToPlay;
        MoPubManager.onRewardedVideoFailedEvent += onRewardedVideoFailedEvent;

        // Interstitial ad events
        MoPubManager.onInterstitialLoadedEvent += onInterstitialLoaded;
        MoPubManager.onInterstitialFailedEvent += onInterstitialFailed;
        MoPubManager.onInterstitialExpiredEvent += onInterstitialExpired;
        MoPubManager.onInterstitialShownEvent += onInterstitialShown;
        MoPubManager.onInterstitialClickedEvent += onInterstitialClicked;
        MoPubManager.onInterstitialDismissedEvent += onInterstitialDismissed;

        //Banner events
        MoPubManager.onAdClickedEvent += onAdClicked;
        MoPubManager.onAdLoadedEvent += onAdLoadedEvent;

        allRewardedVideoAdUnits = new string[0];
        allInterstitialAdUnits = new string[0];
        allBannerAdUnits = new string[0];

        // The swap must happen before the unions below, or live ids would be requested in test
        // mode; the banner show/hide calls later read the swapped dictionary too.
        if (testMopub)
        {
            Debug.Log("Testing ADS");
            _rewardedVideoDict = _rewardedVideoDictTest;
            _interstitialDict = _interstitialDictTest;
            _bannerDict = _bannerDictTest;
        }
        else
        {
            Debug.Log("NOT Testing ADS");
        }

        foreach (string[] item in _rewardedVideoDict.Values)
        {
            // Union drops duplicates: values {"a"} and {"a","b"} give {"a","b"}, so each unit is
            // requested once.
            allRewardedVideoAdUnits = allRewardedVideoAdUnits.Union(item).ToArray();
        }

        foreach (string[] item in _interstitialDict.Values)
        {
            allInterstitialAdUnits = allInterstitialAdUnits.Union(item).ToArray();
        }

        foreach (string[] item in _bannerDict.Values)
        {
            allBannerAdUnits = allBannerAdUnits.Union(item).ToArray();
        }

        // Load any rewarded video ad plugins that your app uses
        MoPub.loadRewardedVideoPluginsForAdUnits(allRewardedVideoAdUnits);
        // Initialize the interstitial ad plugin on the native side with all ad unit ids
        MoPub.loadInterstitialPluginsForAdUnits(allInterstitialAdUnits);

        // Initialize the banner ad plugin on the native side with all ad unit ids
        MoPub.loadBannerPluginsForAdUnits(allBannerAdUnits);

        // Must come before FetchVideos, which passes mediationSettings with every rewarded
        // request.
        SetMediationSettings();

        if (!IsAdUnitArrayNullOrEmpty(allRewardedVideoAdUnits))
        {
            MoPub.initializeRewardedVideo();
        }
        FetchVideos();

        // Rewarded videos are requested even under no-ads; interstitials are not.
        if (!IsNoAds())
            FetchInterstitials();
    }

    /// <summary>
    /// Each call appends two new entries, so repeated calls would send duplicates; only
    /// InitializeMopub calls it.
    /// </summary>
    void SetMediationSettings()
    {
        // For Chartboost
        MoPubMediationSetting chartboostSettings = new MoPubMediationSetting("Chartboost");
        chartboostSettings.Add("customId", "the-user-id");
        mediationSettings.Add(chartboostSettings);

        //For Vungle
        MoPubMediationSetting vungleSettings = new MoPubMediationSetting("Vungle");
        vungleSettings.Add("userId", "the-user-id");
        vungleSettings.Add("cancelDialogBody", "Cancel Body");
        vungleSettings.Add("cancelDialogCloseButton", "Shut it Down");
        vungleSettings.Add("cancelDialogKeepWatchingButton", "Watch On");
        vungleSettings.Add("cancelDialogTitle", "Cancel Title");
        mediationSettings.Add(vungleSettings);
    }

    public bool IsRewardedVideoLoaded()
    {
        if (rewardedVideoAdUnitsLoaded == null)
            return false;

        if (rewardedVideoAdUnitsLoaded.Count > 0)
            return true;

        return false;
    }

    public bool IsInterstitialLoaded()
    {
        if (interstitialAdUnitsLoaded == null)
            return false;

        if (interstitialAdUnitsLoaded.Count > 0)
            return true;

        return false;
    }

    public void ShowBanner()
    {
        if (!IsNoAds())
        {
            // The first call creates the banners at bottom centre; later calls only make the first
            // banner id visible again.
            if (!bannerCreated)
            {
                FetchBanners();
            }
            else
            {
                MoPub.showBanner(_bannerDict["Banner"][0], true);
            }
        }
    }

    public void ShowRewardedVideo()
    {
        if (Application.isEditor)
        {
            // No ads load in the editor, so the reward path runs immediately with "1" as the id.
            onRewardedVideoSucceed("1");
        }
        else
        {
            if (IsRewardedVideoLoaded())
            {
                var adUnitId = rewardedVideoAdUnitsLoaded[0];
                // Clearing right after taking the id means a second call finds nothing loaded
                // until a new load callback arrives.
                rewardedVideoAdUnitsLoaded.Clear();
                MoPub.showRewardedVideo(adUnitId);

                if (SceneManager.GetActiveScene().name == "Game")
                {
                    if (InterstitialExtra.instance.AdsCounter.activeSelf)
                    {
                        InterstitialExtra.instance.Reset();
                    }
                }
                    

                // The resume that follows closing the video will not show an interstitial.
                notInterstitialToShowOnResume = true;
            }
        }
    }

    /// <summary>
    /// placement indexes Constants.placementsInterstitial for analytics and must be in range; when
    /// nothing is loaded, the method requests a new interstitial and shows nothing.
    /// </summary>
    public void showInterstitial(int placement)
    {
        if (!IsNoAds())
        {
            if (IsInterstitialLoaded())
            {
                if (!canShowInterstitial)
                {
                    Debug.Log("MNT: Interstitial loaded but can't shown because of 30sec limit");
                    return;
                }

                canShowInterstitial = false;

                HideBanner();

                Debug.Log("Calling show interstitial on " + interstitialAdUnitsLoaded[0]);
                MoPub.showInterstitialAd(interstitialAdUnitsLoaded[0]);
                // The id is read before the list is cleared; clearing stops the same unit from
                // being shown again.
                interstitialAdUnitsLoaded.Clear();

                notInterstitialToShowOnResume = true;

                OBMENO_Analytics.Instance.Mixpanel_InterstitialShown(Constants.placementsInterstitial[placement]);
            }
            else
            {
                Debug.Log("INTERSTITIAL NOT LOADED RETRY");
                interstitialAdUnitsLoaded = new List<string>();
                FetchInterstitials();
            }
        }
    }

    /// <summary>
    /// Prefers a loaded rewarded video over an interstitial and reports the interstitial placement
    /// either way; it ignores the cooldown but still resets it.
    /// </summary>
    public void showRWorInterstitialEndGame(int placement)
    {
        if (!IsNoAds())
        {
            if (IsRewardedVideoLoaded())
            {
                OBMENO_Analytics.Instance.Mixpanel_InterstitialShown(Constants.placementsInterstitial[placement]);

                canShowInterstitial = false;
                // Set before ShowRewardedVideo so the success callback skips the dialog reward; in
                // the editor that callback runs at once and clears the flag again.
                notDiamondsOnRW = true;
                ShowRewardedVideo();
            }
            else if (IsInterstitialLoaded())
            {
                OBMENO_Analytics.Instance.Mixpanel_InterstitialShown(Constants.placementsInterstitial[placement]);

                canShowInterstitial = false;

                HideBanner();

                Debug.Log("Calling show interstitial on " + interstitialAdUnitsLoaded[0]);

                MoPub.showInterstitialAd(interstitialAdUnitsLoaded[0]);
                interstitialAdUnitsLoaded.Clear();

                notInterstitialToShowOnResume = true;
            }
            else
            {
                Debug.Log("INTERSTITIAL NOT LOADED RETRY");
                interstitialAdUnitsLoaded = new List<string>();
                FetchInterstitials();
            }
        }
    }

    /// <summary>
    /// Called from OnApplicationPause; it ignores the cooldown and always reports the RESUME
    /// placement.
    /// </summary>
    public void showInterstitialOnResume()
    {
        if (IsNoAds())
            return;

        if (IsInterstitialLoaded())
        {
            canShowInterstitial = false;

            HideBanner();

            Debug.Log("Calling show interstitial on " + interstitialAdUnitsLoaded[0]);

            MoPub.showInterstitialAd(interstitialAdUnitsLoaded[0]);
            interstitialAdUnitsLoaded.Clear();

            notInterstitialToShowOnResume = true;

            // Unlike ShowRewardedVideo, this resets InterstitialExtra without checking the scene
            // or AdsCounter.
            InterstitialExtra.instance.Reset();

            OBMENO_Analytics.Instance.Mixpanel_InterstitialShown(Constants.placementsInterstitial[(int)Constants.placementIndex.RESUME]);
        }
        else
        {
            Debug.Log("INTERSTITIAL NOT LOADED RETRY");
            interstitialAdUnitsLoaded = new List<string>();
            FetchInterstitials();
        }
    }

    public void FetchVideos()
    {
        if (Application.isEditor)
            return;

        // Requests only when nothing is loaded; callers that want a refresh replace the list
        // before calling.
        if (rewardedVideoAdUnitsLoaded.Count <= 0)
        {
            rewardedVideoAdUnitsLoaded = new List<string>();

            foreach (string item in allRewardedVideoAdUnits)
            {
                MoPub.requestRewardedVideo(item, mediationSettings, null, 99999d, 99999d, null);
            }
        }
    }

    public void FetchInterstitials()
    {
        if (IsNoAds())
            return;

        if (Application.isEditor)
            return;

        // Replacing the list discards ids loaded earlier, so only units that load after these
        // requests can be shown.
        interstitialAdUnitsLoaded = new List<string>();

        foreach (string item in allInterstitialAdUnits)
        {
            MoPub.requestInterstitialAd(item, "");
        }
    }

    public void FetchBanners()
    {
        if (IsNoAds())
            return;

        if (Application.isEditor)
            return;

        foreach (string item in allBannerAdUnits)
        {
            MoPub.createBanner(item, MoPubAdPosition.BottomCenter);
        }

        // Set even with no banner ids; the editor returns before this line, so bannerCreated stays
        // false there.
        bannerCreated = true;
    }

    private static bool IsAdUnitArrayNullOrEmpty(string[] adUnitArray)
    {
        return (null == adUnitArray || adUnitArray.Length == 0);
    }

    public void HideBanner()
    {
        if(!IsNoAds())
            MoPub.showBanner(_bannerDict["Banner"][0], false);
    }

    //############################################################################################
    //Rewarded Video Callbacks
    public void onRewardedVideoLoadedEvent(string adUnitId)
    {
        rewardedVideoAdUnitsLoaded.Add(adUnitId);
    }

    public void onRewardedVideoSucceed(string adUnitId)
    {
        Debug.Log("onRewardedVideoSucceed " + adUnitId);

        if (!notDiamondsOnRW)
        {
            // The reward message depends on which dialog is open: dialogs[3] active sends
            // ClickWatchVideo, otherwise ClickFree.
            if (AllDialogs.instance.dialogs[3].activeSelf)
            {
                AllDialogs.instance.SendMessage("ClickWatchVideo");
            }
            else
            {
                AllDialogs.instance.SendMessage("ClickFree");
            }
           
        }

        rewardedVideoAdUnitsLoaded = new List<string>();
        FetchVideos();

        Debug.Log("(appsflyer test) rewarded_impression");
        OBMENO_Analytics.Instance.Reward_Impression();

        // Both flags are cleared, so the next long pause can show an interstitial and the next
        // video grants a reward again.
        notInterstitialToShowOnResume = false;
        notDiamondsOnRW = false;
    }

    public void onRewardedVideoExpired(string adUnitId)
    {
        rewardedVideoAdUnitsLoaded = new List<string>();
        notInterstitialToShowOnResume = false;
        notDiamondsOnRW = false;
        FetchVideos();
    }

    public void onRewardedVideoFailedToPlay(string adUnitId)
    {
        rewardedVideoAdUnitsLoaded = new List<string>();
        notInterstitialToShowOnResume = false;
        notDiamondsOnRW = false;
        FetchVideos();
    }

    public void onRewardedVideoFailed(string error)
    {
        Debug.Log("Failed");
     
        rewardedVideoAdUnitsLoaded = new List<string>();
        notInterstitialToShowOnResume = false;
        FetchVideos();
    }

    void onRewardedVideoFailedEvent(string errorMsg)
    {
        // Unlike expiry or failure to play, this leaves notDiamondsOnRW unchanged.
        rewardedVideoAdUnitsLoaded = new List<string>();
        notInterstitialToShowOnResume = false;
        FetchVideos();
    }

    void onRewardedVideoClosed(string adUnitId)
    {
        notDiamondsOnRW = false;
        // Succeeds only if the list is empty, as it is after ShowRewardedVideo cleared it.
        FetchVideos();
    }

    //############################################################################################
    //Interstitial Callbacks
    void onInterstitialLoaded(string adUnitId)
    {
        interstitialAdUnitsLoaded.Add(adUnitId);
    }

    void onInterstitialFailed(string errorMsg)
    {
        interstitialAdUnitsLoaded = new List<string>();
        notInterstitialToShowOnResume = false;
        FetchInterstitials();
    }

    void onInterstitialExpired(string adUnitId)
    {
        interstitialAdUnitsLoaded = new List<string>();
        notInterstitialToShowOnResume = false;
        FetchInterstitials();
    }

    void onInterstitialShown(string adUnitId)
    {
        interstitialAdUnitsLoaded = new List<string>();
        notInterstitialToShowOnResume = false;
        // Requesting here means a replacement interstitial loads while the current one is on
        // screen.
        FetchInterstitials();

        Debug.Log("(appsflyer test) interstitial_impression");
        OBMENO_Analytics.Instance.Interstitial_Impression();
    }

    void onInterstitialClicked(string adUnitId)
    {
        Debug.Log("(appsflyer test) interstitial_click");
        OBMENO_Analytics.Instance.Interstitial_Clicked();
        notInterstitialToShowOnResume = true;
    }

    void onInterstitialDismissed(string adUnitId)
    {
        interstitialAdUnitsLoaded = new List<string>();
        FetchInterstitials();
        // Brings back the banner hidden when the interstitial was shown.
        ShowBanner();

        // The resume caused by closing this ad then shows no further interstitial.
        notInterstitialToShowOnResume = true;
    }

    //Banner callbacks
    void onAdClicked(string adUnitId)
    {
        Debug.Log("(appsflyer test) banner_click");
        OBMENO_Analytics.Instance.Banner_Clicked();
        // A banner click leaves the app, so the next resume skips the interstitial.
        notInterstitialToShowOnResume = true;
    }


    /// <summary>
    /// The height is ignored; each banner load is reported as an impression.
    /// </summary>
    void onAdLoadedEvent(float height)
    {
        Debug.Log("(appsflyer test) banner_impression");
        OBMENO_Analytics.Instance.Banner_Impression();
    }

    void OnApplicationPause(bool pauseStatus)
    {
        // Everything here depends on a banner existing, so there are no resume interstitials in
        // the editor or under no-ads.
        if(bannerCreated)
        {
            if(SceneManager.GetActiveScene().name == "Main" || SceneManager.GetActiveScene().name == "Game")
            {
                if (pauseStatus)
                {
                    HideBanner();
                }
                else
                {
                    ShowBanner();
                }
            }

            if (pauseStatus)
            {
                pauseTime = System.DateTime.Now;
            }
            else
            {
                if (notInterstitialToShowOnResume)
                {
                   
                }
                else
                {
                    resumeTime = System.DateTime.Now;

                    // Example: a 90-second pause gives TotalMinutes 1.5 and shows an interstitial;
                    // a 45-second pause gives 0.75 and shows nothing.
                    if ((resumeTime - pauseTime).TotalMinutes >= 1)
                    {
                        showInterstitialOnResume();
                    }
                }
                
                // Cleared after every resume, so a flag set by one ad suppresses only one resume.
                notInterstitialToShowOnResume = false;
            }
        }
    }
}
