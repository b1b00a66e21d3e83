/*
 * Runs a single persistent overlay of modal dialogs that is shared across scenes. Each Show method
 * turns on the backdrop panel, activates only one entry of the dialogs list and blocks touches
 * through AspectHandler. ClickClose sends Disappear to every active dialog and turns touch back
 * on, and follow-up work after a close (granting a gift, game over, new game, the second-chance
 * refresh) is delayed with Invoke. Each frame, Update polls PushInit for a gift notification,
 * handles the hardware back key according to which dialog is open, and resets the daily
 * rewarded-video count when the day of year changes. Gift state and the reward count persist
 * through PlayerPrefs and SecurePlayerPrefs.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class AllDialogs : MonoBehaviour {

    /// <summary>
    /// Indexed by position: 0 pause, 1 no moves, 2 store, 3 second chance, 4 gift, 5 freeze tip, 6
    /// diamonds tip, 7 test-ads notice. BackButtonPressed reads indices 0 to 7, so the list needs
    /// at least eight entries.
    /// </summary>
    public List<GameObject> dialogs;

    public GameObject panel;//everything

    /// <summary>
    /// Set by the first Awake; later copies destroy themselves, so every scene reaches this object
    /// through the static field.
    /// </summary>
    public static AllDialogs instance;

    public GameObject free;
    public GameObject tomorrowFree;
    /// <summary>
    /// Label showing the gift amount, recoloured with the theme's diamond colour each time a gift
    /// dialog opens.
    /// </summary>
    public Text gift;
    /// <summary>
    /// Diamonds waiting to be granted, where 0 means no gift. Awake sets it to 250 while the
    /// tutorial gift is unclaimed, Update sets it to the push amount, and GetGift clears it.
    /// </summary>
    int currentGift;
    /// <summary>
    /// Becomes 1 once the freeze tip has been shown and is mirrored in PlayerPrefs, so the tip is
    /// not shown again after a restart.
    /// </summary>
    int isShownTipFreez;


    public Text _testA;

    /// <summary>
    /// Free-diamond videos claimed in a row. ClickFree counts up, reaching 5 starts the Timer, and
    /// Update clears the count after that timer runs out or when the day changes.
    /// </summary>
    public int rewardedInRow;
    /// <summary>
    /// Day of year of the last reset. It is -1 when nothing is saved, so the first Update after a
    /// fresh install always resets the count.
    /// </summary>
    int toDay;

    /// <summary>
    /// Diamonds granted per free video in ClickFree.
    /// </summary>
    int freeDiamonds=250;
    /// <summary>
    /// Store pack sizes; ClickBuyItemN grants entry N.
    /// </summary>
    List<int> notfreeDiamonds;



    // Use this for initialization
    private void Awake()
    {
        // A second copy, for example one in a reloaded scene, destroys itself before it touches
        // any state.
        if (instance != null && instance != this)
        {
            Destroy(gameObject);
            return;
        }
        else
        {
            DontDestroyOnLoad(gameObject);
            instance = this;
        }
        notfreeDiamonds = new List<int>() { 500, 1000, 3000, 7500 };

        isShownTipFreez = PlayerPrefs.GetInt("shownTipFreeze", 0);
        currentGift = 0;
        gift.color = Constants.uiDiamonds[Constants.theme];
        // A 0 in the secure tutGift flag means the tutorial gift was never claimed, so 250
        // diamonds wait for ShowGift. GetGift and ShowGiftPush set the flag to 1.
        if (SecurePlayerPrefs.GetInt("tutGift", "118!giftTut")==0)
        {
            currentGift = 250;
        }




        toDay = PlayerPrefs.GetInt("TodaY", -1);
        rewardedInRow = PlayerPrefs.GetInt("RwInRaw", 0);
    }

    void Start()
    {

    }

    // Update is called once per frame
    void Update() {
        // A pending push gift overwrites currentGift on every frame until ShowGiftPush sends
        // SetNotGift. Nothing is shown in the Loader scene, and in Game only while the rating
        // prompt is hidden.
        if (PushInit.Instance.IsGiftNotification)
        {
            currentGift = PushInit.Instance.DiamondsGift;
            if (SceneManager.GetActiveScene().name != "Loader")
            {
                if (SceneManager.GetActiveScene().name == "Game")
                {
                    if (!OBMENORate.instance.IsShowing())
                    {
                        ShowGiftPush();
                    }
                }
                else
                {
                    ShowGiftPush();
                }
            }
        }
        BackButtonPressed();

        // Compares the day of year only; on a new day the rewarded count and the video Timer
        // restart.
        if (toDay!= System.DateTime.Today.DayOfYear)
        {
            toDay = System.DateTime.Today.DayOfYear;
            rewardedInRow = 0;
            Timer.Instance.Reset();
        }


        // Once the cooldown started by the fifth reward has expired, the count starts over: after
        // 5 rewards and the timer reaching 0, the next Update sets it to 0.
        if (Timer.Instance.Time_left_seconds <= 0 && rewardedInRow >= 5)
        {
            rewardedInRow = 0;
        }


    }

    /// <summary>
    /// Maps Escape to the close action of the first open dialog in list order. Pause continues,
    /// store and tips close, and the gift is claimed, while no moves, second chance and the
    /// test-ads notice ignore it. With no dialog open it acts on the scene: Main quits, Tutorial
    /// goes back when its back button is found, Info returns to main, and Game starts a new game
    /// after game over or otherwise opens pause.
    /// </summary>
    private void BackButtonPressed()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (dialogs[0].activeSelf)
            {
                ClickContinue();
            }
            else if (dialogs[1].activeSelf)
            {
                return;
            }
            else if (dialogs[2].activeSelf)
            {
                ClickClose();
            }
            else if (dialogs[3].activeSelf)
            {
                
                return;
            }
            else if (dialogs[4].activeSelf)
            {
                ClickGotGift();
            }
            else if (dialogs[5].activeSelf)
            {
                ClickClose();
            }
            else if (dialogs[6].activeSelf)
            {
                ClickClose();
            }
            else if (dialogs[7].activeSelf)
            {
                return;
            }
            else
            {
                if (SceneManager.GetActiveScene().name == "Main")
                {
                    Application.Quit();
                }

                if (SceneManager.GetActiveScene().name == "Tutorial")
                {
                    // GameObject.Find returns only active objects, and a null result skips the
                    // message.
                    if (GameObject.Find("backButton") && GameObject.Find("backButton").activeSelf)
                    {                        
                        Tutorialhandler.instance.SendMessage("ClickBack");
                    }
                }
                if (SceneManager.GetActiveScene().name == "Info")
                {
                    GameObject.Find("ButtonHandlerInfo").SendMessage("ClickMain");
                }
                if (SceneManager.GetActiveScene().name == "Game")
                {
                    if (CanvasContainer.instance.isGameOver())
                    {
                       
                        GameObject.Find("ButtonHandlerGame").SendMessage("ClickNewGameFromGameOver");
                    }
                    else
                    {
                      
                        GameObject.Find("ButtonHandlerGame").SendMessage("ClickPause");
                    }
                }
            }

        }
    }

    /// <summary>
    /// Hides every dialog and the backdrop at once, without sending Disappear and without restoring
    /// touch.
    /// </summary>
    private void DeactiveAllDialogs()
    {
        foreach (GameObject d in dialogs)
        {
            d.SetActive(false);
        }
        panel.SetActive(false);
    }

    /// <summary>
    /// Every Show method follows this pattern: backdrop on, only the chosen index active, and
    /// canTouch false until ClickClose sets it back.
    /// </summary>
    private void ShowPause()
    {
        panel.SetActive(true);
        foreach (GameObject d in dialogs)
        {
            if (d == dialogs[0])
            {
                d.SetActive(true);
            }
            else
            {
                d.SetActive(false);
            }
        }
        AspectHandler.instance.canTouch = false;
    }

    private void ShowNoMoves()
    {
        panel.SetActive(true);
        foreach (GameObject d in dialogs)
        {
            if (d == dialogs[1])
            {
                d.SetActive(true);
                // Closes itself after 1.5 s, and ClickCloseNoMoreMoves then waits another 0.5 s
                // before GameOver, so game over comes 2 s after the dialog opens.
                Invoke("ClickCloseNoMoreMoves", 1.5f);
            }
            else
            {
                d.SetActive(false);
            }
        }
        AspectHandler.instance.canTouch = false;
    }

    private void ShowTestAds()
    {
        // Toggles the saved flag between 0 and 1 on each call and picks the label from the state
        // before the toggle; outside Info, the disable case reads AVAILABLE.
        if (PlayerPrefs.GetInt("MNT_tstA546", 0)==0)
        {
            _testA.text = "TEST ADS_ENABLED";
            PlayerPrefs.SetInt("MNT_tstA546", 1);
        }
        else
        {
            if (SceneManager.GetActiveScene().name == "Info")
            {
                _testA.text = "TEST ADS_DISABLE";
            }
            else
            {
                _testA.text = "TEST ADS_AVAILABLE";
            }
            PlayerPrefs.SetInt("MNT_tstA546", 0);
        }

        panel.SetActive(true);
        foreach (GameObject d in dialogs)
        {
            if (d == dialogs[7])
            {
                d.SetActive(true);
                // The notice dismisses itself through ClickClose after 1.5 s.
                Invoke("ClickClose", 1.5f);
            }
            else
            {
                d.SetActive(false);
            }
        }
        AspectHandler.instance.canTouch = false;
    }

    private void ShowSecondChance()
    {
        panel.SetActive(true);
        foreach (GameObject d in dialogs)
        {
            if (d == dialogs[3])
            {
                d.SetActive(true);
            }
            else
            {
                d.SetActive(false);
            }
        }
        AspectHandler.instance.canTouch = false;
    }

    private void ShowStore()
    {
          // Returns early when the store is already open, leaving the current dialog and touch
          // state as they are.
          if(dialogs[2].activeSelf)
        {
            return;
        }
        panel.SetActive(true);
        foreach (GameObject d in dialogs)
        {
            if (d == dialogs[2])
            {
                d.SetActive(true);
            }
            else
            {
                d.SetActive(false);
            }
        }
        AspectHandler.instance.canTouch = false;
    }

    private void ShowGift()
    {

        // Opens only for the unclaimed tutorial gift: currentGift must be nonzero, the tutGift
        // flag 0 and the amount exactly 250. Any other amount returns without showing; push gifts
        // go through ShowGiftPush instead.
        if (currentGift == 0)
        {
            Debug.Log("Not gift available");
            return;
        }

        if (SecurePlayerPrefs.GetInt("tutGift", "118!giftTut") == 0 && currentGift == 250)
        {
            OBMENO_Analytics.Instance.ResourcesEvent_RewardedDiamondsTutorial();
        } else
        {
            return;
        }

        gift.color = Constants.uiDiamonds[Constants.theme];
        gift.text = currentGift.ToString();
        panel.SetActive(true);
        foreach (GameObject d in dialogs)
        {
            if (d == dialogs[4])
            {
                d.SetActive(true);
            }
            else
            {
                d.SetActive(false);
            }
        }
        AspectHandler.instance.canTouch = false;
    }

    private void ShowGiftPush()
    {
        // SetNotGift goes to PushInit on both paths, including the zero-amount one, before any
        // dialog appears.
        if (currentGift == 0)
        {
            PushInit.Instance.SendMessage("SetNotGift");
            return;
        }
        PushInit.Instance.SendMessage("SetNotGift");

        // A push gift also marks the tutorial gift as claimed, so ShowGift will not open
        // afterwards.
        if (SecurePlayerPrefs.GetInt("tutGift", "118!giftTut")==0)
        {
            SecurePlayerPrefs.SetInt("tutGift", 1, "118!giftTut");
        }


        OBMENO_Analytics.Instance.ResourcesEvent_RewardedDiamondsPush(currentGift);



        gift.color = Constants.uiDiamonds[Constants.theme];
        gift.text = currentGift.ToString();
        panel.SetActive(true);
        foreach (GameObject d in dialogs)
        {
            if (d == dialogs[4])
            {
                d.SetActive(true);
            }
            else
            {
                d.SetActive(false);
            }
        }
        AspectHandler.instance.canTouch = false;
    }

    private void ShowTipFreeze()
    {
        // Shown at most once: the flag is set and saved before the dialog opens, and
        // GameController receives SetFreeRefresh on that first showing.
        if (isShownTipFreez == 1)
        {
            return;
        }
        isShownTipFreez = 1;
        PlayerPrefs.SetInt("shownTipFreeze", 1);

        GameObject.Find("GameController").SendMessage("SetFreeRefresh");
        

        panel.SetActive(true);
        foreach (GameObject d in dialogs)
        {
            if (d == dialogs[5])
            {
                d.SetActive(true);
            }
            else
            {
                d.SetActive(false);
            }
        }
        AspectHandler.instance.canTouch = false;

    }

    private void ShowTipDiamonds()
    {
        panel.SetActive(true);
        foreach (GameObject d in dialogs)
        {
            if (d == dialogs[6])
            {
                d.SetActive(true);
            }
            else
            {
                d.SetActive(false);
            }
        }
        AspectHandler.instance.canTouch = false;

    }
    /*****************************
     * Buttons handlers
    *******************************/

    private void ClickGotGift()
    {
        // ClickClose starts the dialog's Disappear, and GetGift grants the diamonds 0.5 s later.
        ClickClose();
        Invoke("GetGift", 0.5f);
    }
    /// <summary>
    /// Grants currentGift once and then clears it. With a diamonds object in the scene, the amount
    /// goes through its AddDiamonds; otherwise it is added straight to the saved balance, so a gift
    /// of 250 on a stored 100 gives 350.
    /// </summary>
    private void GetGift()
    {
        if (SecurePlayerPrefs.GetInt("tutGift", "118!giftTut") == 0)
        {
            SecurePlayerPrefs.SetInt("tutGift", 1, "118!giftTut");
        }
        if (GameObject.Find("diamonds"))
        {
            GameObject.Find("diamonds").SendMessage("AddDiamonds", currentGift);
            currentGift = 0;
        }
        else
        {
            int diamonds = currentGift + SecurePlayerPrefs.GetInt("_dm", "13210!diamonds");
            SecurePlayerPrefs.SetInt("_dm", diamonds, "13210!diamonds");
            currentGift = 0;
        }
    }
    private void ClickCloseNoMoreMoves()
    {
        ClickClose();
        Invoke("GameOver", 0.5f);
    }
    /// <summary>
    /// Sends Disappear to each active dialog rather than deactivating it, and turns touch back on
    /// at once; the backdrop panel is not changed here.
    /// </summary>
    private void ClickClose()
    {
        foreach (GameObject d in dialogs)
        {
            if (d.activeSelf)
            {
                d.SendMessage("Disappear");
            }
        }
        AspectHandler.instance.canTouch = true;

    }
    /// <summary>
    /// The new game starts 0.5 s after the pause dialog begins closing, and only in the Game scene.
    /// </summary>
    private void ClickNewGame()
    {
        ClickClose();
        Invoke("NewGameFromPause",0.5f);
    }
    private void ClickContinue()
    {
        ClickClose();
    }
    private void ClickSound()
    {
        SoundsManager.Instance.ChangeSoundsStatus();
    }
    private void ClickMusic()
    {
        AudioManager.Instance.ChangeSoundsStatus();        
    }
    /// <summary>
    /// Flips the theme between 0 and 1. AspectHandler saves it on pause or quit, and colour users
    /// such as BestScoreHandler pick it up in their Update.
    /// </summary>
    private void ClickTheme()
    {
        if (Constants.theme==0)
        {
            Constants.theme = 1;
            OBMENO_Analytics.Instance.CustomEvent_Theme(true);
        }else
        {
            Constants.theme= 0;
            OBMENO_Analytics.Instance.CustomEvent_Theme(false);
        }
    }

    private void NewGameFromPause()
    {
        if (SceneManager.GetActiveScene().name == "Game")
        {
            
            GameObject.Find("GameController").SendMessage("NewGameFromPause");
            InterstitialExtra.instance.Reset();            
        }
    }

    /// <summary>
    /// Second-chance video: the dialog closes, a life is logged, and Refresh runs 0.5 s later.
    /// </summary>
    private void ClickWatchVideo()
    {
        ClickClose();
        OBMENO_Analytics.Instance.ResourcesEvent_Life(GameAnalyticsSDK.GAResourceFlowType.Source, Constants.GA_life, 1, Constants.GA_reward, "videoAd");
        Invoke("Refresh",0.5f);        
    }
    /// <summary>
    /// Tells GameController, in this order, to mark the second chance used and to refresh the
    /// pieces, then sets watchedAD on its component; each call looks the object up again.
    /// </summary>
    private void Refresh()
    {
        GameObject.Find("GameController").SendMessage("SetUsedSecondChance");
        GameObject.Find("GameController").SendMessage("RefreshPiecesSecondChance");
        GameObject.Find("GameController").GetComponent<GameController>().watchedAD = true;
        OBMENO_Analytics.Instance.Mixpanel_RWWatched("life");
    }
    /// <summary>
    /// Declining the second chance ends the game 0.5 s after the dialog starts closing.
    /// </summary>
    private void ClickIgnoreSeconChance()
    {
        ClickClose();
        Invoke("GameOver", 0.5f);
        
    }
    private void GameOver()
    {
        GameObject.Find("GameController").SendMessage("GameOver");
    }



    /// <summary>
    /// Counts the reward before granting it. On exactly the fifth, the Timer is told to start its
    /// wait for the next video, and Update clears the count once that wait ends. Needs a diamonds
    /// object in the scene to grant the amount.
    /// </summary>
    private void ClickFree()
    {
        rewardedInRow++;
        if (rewardedInRow==5)
        {
            Timer.Instance.SendMessage("SetTimeNextVideo");
        }
        ClickClose();
        GameObject.Find("diamonds").SendMessage("AddDiamonds", freeDiamonds);
        OBMENO_Analytics.Instance.ResourcesEvent_RewardedDiamonds(GameAnalyticsSDK.GAResourceFlowType.Source, Constants.GA_diamonds, freeDiamonds, Constants.GA_reward, "videoAd");
        OBMENO_Analytics.Instance.Mixpanel_RWWatched("diamonds");
    }

    /// <summary>
    /// Each store button closes the dialog, logs the purchase and grants the matching
    /// notfreeDiamonds pack: items 0 to 3 give 500, 1000, 3000 and 7500.
    /// </summary>
    private void ClickBuyItem0()
    {
        ClickClose();
        OBMENO_Analytics.Instance.Purchase("USD", "0.99", "1", "diamonds", "io.voodoo.hexapop.500d", "store", 0.99);
        OBMENO_Analytics.Instance.ResourcesEvent_PurchasedDiamonds(notfreeDiamonds[0]);
        GameObject.Find("diamonds").SendMessage("AddDiamonds", notfreeDiamonds[0]);

    }
    private void ClickBuyItem1()
    {
        ClickClose();
        OBMENO_Analytics.Instance.Purchase("USD", "1.99", "1", "diamonds", "io.voodoo.hexapop.1000d", "store", 1.99);
        OBMENO_Analytics.Instance.ResourcesEvent_PurchasedDiamonds(notfreeDiamonds[1]);
        GameObject.Find("diamonds").SendMessage("AddDiamonds", notfreeDiamonds[1]);

    }
    private void ClickBuyItem2()
    {
        ClickClose();
        OBMENO_Analytics.Instance.Purchase("USD", "4.99", "1", "diamonds", "io.voodoo.hexapop.3000d", "store", 4.99);
        OBMENO_Analytics.Instance.ResourcesEvent_PurchasedDiamonds(notfreeDiamonds[2]);
        GameObject.Find("diamonds").SendMessage("AddDiamonds", notfreeDiamonds[2]);
    }
    private void ClickBuyItem3()
    {
        ClickClose();
        OBMENO_Analytics.Instance.Purchase("USD", "9.99", "1", "diamonds", "io.voodoo.hexapop.7500d", "store", 9.99);
        OBMENO_Analytics.Instance.ResourcesEvent_PurchasedDiamonds(notfreeDiamonds[3]);
        GameObject.Find("diamonds").SendMessage("AddDiamonds", notfreeDiamonds[3]);
    }


    /// <summary>
    /// Returns false at the first active dialog and logs its name; the backdrop panel is not
    /// checked.
    /// </summary>
    public bool isAllDeactive()
    {
        foreach(GameObject d in dialogs)
        {
            if (d.activeSelf)
            {
                Debug.Log("IS ACTIVE "+d.name);
                return false;
            }
        }
        return true;
    }

    public void FaildPurchase(string purchase)
    {
        Debug.Log("FAILDS PURCHASE : " + purchase);
    }

    /// <summary>
    /// Persists the day and the reward count; it runs on pause and on quit, so a restart on the
    /// same day keeps the count.
    /// </summary>
    private void Save()
    {
        PlayerPrefs.SetInt("TodaY", toDay);
        PlayerPrefs.SetInt("RwInRaw", rewardedInRow);

    }

    private void OnApplicationQuit()
    {
        Save();
    }
    private void OnApplicationPause(bool pauseStatus)
    {
        Save();
    }
}
