/*
 * Manages difficulty unlocking and two dialogs shown over a shared panel: dialogs[0] says a level
 * is locked and dialogs[1] announces an unlock. A single instance survives scene loads and loads
 * thresholds and unlock flags in Awake. Other components mostly drive it by name through
 * SendMessage. CheckIfUnlockSomething compares the last game score with the thresholds, and
 * ClickPlay starts a new game in the unlocked mode. Unlock flags are ints where 1 means unlocked.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class DialogsLevel : MonoBehaviour
{
    public List<GameObject> dialogs;
    public GameObject messageLocked, titleUnlocked, panel;
    public Text scoreValue;

    public static DialogsLevel instance;

    private int isUnlockedMedium,
                isUnlockedHard,
                scoreToMedium,
                scoreToHard;

    public int IsUnlockedHard { get { return isUnlockedHard; } }
    public int IsUnlockedMedium { get { return isUnlockedMedium; } }
    public int ScoreToMedium { get { return scoreToMedium; } }
    public int ScoreToHard { get { return scoreToHard; } }

    private void Awake()
    {
        //DontDestroyOnLoad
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

        scoreToMedium = 500;
        scoreToHard = 1000;

        // Debug mode lowers both thresholds to 1 so any score unlocks.
        if (Constants.debug)
        {
            scoreToMedium = 1;
            scoreToHard = 1;
        }
        isUnlockedMedium = SecurePlayerPrefs.GetInt("unlockedMedium", "2n7Medium");
        isUnlockedHard = SecurePlayerPrefs.GetInt("unlockedHard", "2n7Hard");

        if (Constants.unlocklevels)
        {
            isUnlockedMedium = 1;
            isUnlockedHard = 1;
        }

        // Under tunichRules Hard is reached straight from mode 0. A stored mode 0 best of at least
        // ScoreToHard, such as 1200 against 1000, unlocks Hard at load.
        if (GameSettings.tunichRules)
        {
            if (SecurePlayerPrefs.GetInt("_bs0", "901074!bestScore0") >= scoreToHard && isUnlockedHard == 0)
            {
                SetUnlocked(false);
            }
        }
    }

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Sets the in-memory flag and saves 1 under the matching key; true picks Medium, false Hard.
    /// </summary>
    private void SetUnlocked(bool isMedium)
    {
        if (isMedium)
        {
            isUnlockedMedium = 1;
            SecurePlayerPrefs.SetInt("unlockedMedium", 1, "2n7Medium");
        }
        else
        {
            isUnlockedHard = 1;
            SecurePlayerPrefs.SetInt("unlockedHard", 1, "2n7Hard");
        }
    }

    private void ShowLockedMedium()
    {
        SoundsManager.Instance.PLAY_sound(SoundsManager.Instance.sfx_dialog, SoundsManager.Instance.adGeneric);
        messageLocked.GetComponent<LabelTextLevel>().level = 0;
        scoreValue.text = ScoreToMedium.ToString();
        dialogs[0].SetActive(true);
        dialogs[1].SetActive(false);
        panel.SetActive(true);
    }

    private void ShowLockedHard()
    {
        SoundsManager.Instance.PLAY_sound(SoundsManager.Instance.sfx_dialog, SoundsManager.Instance.adGeneric);
        // The label level is 0 under tunichRules, the same as for Medium, since that rule set
        // unlocks Hard from mode 0 scores.
        if (GameSettings.tunichRules)
        {
            messageLocked.GetComponent<LabelTextLevel>().level = 0;
        }
        else
        {
            messageLocked.GetComponent<LabelTextLevel>().level = 1;
        }
        scoreValue.text = ScoreToHard.ToString();
        dialogs[0].SetActive(true);
        dialogs[1].SetActive(false);
        panel.SetActive(true);
    }

    /// <summary>
    /// Persists the unlock and records the achievement and analytics event for level 0, then swaps
    /// to the unlocked dialog. NewGame later reads titleUnlocked's level to pick the mode.
    /// </summary>
    private void ShowUnlockedMedium()
    {
        SoundsManager.Instance.PLAY_sound(SoundsManager.Instance.sfx_levelup, SoundsManager.Instance.adGeneric);
        titleUnlocked.GetComponent<LabelTextLevel>().level = 0;
        SetUnlocked(true);
        SocialManager.Instance.RecordAchievement_Level(0);
        OBMENO_Analytics.Instance.DesignEvent_UnlockLevel(0);
        dialogs[1].SetActive(true);
        dialogs[0].SetActive(false);
        panel.SetActive(true);
    }

    private void ShowUnlockedHard()
    {
        SoundsManager.Instance.PLAY_sound(SoundsManager.Instance.sfx_levelup, SoundsManager.Instance.adGeneric);
        titleUnlocked.GetComponent<LabelTextLevel>().level = 1;
        SetUnlocked(false);
        SocialManager.Instance.RecordAchievement_Level(1);
        OBMENO_Analytics.Instance.DesignEvent_UnlockLevel(1);
        dialogs[1].SetActive(true);
        dialogs[0].SetActive(false);
        panel.SetActive(true);
    }

    private void DeactiveAllDialogs()
    {
        dialogs[1].SetActive(false);
        dialogs[0].SetActive(false);
        panel.SetActive(false);
    }

    /// <summary>
    /// Only starts the disappear animation on whichever dialog is showing and does not hide them
    /// here.
    /// </summary>
    private void ClickClose()
    {
        if (dialogs[1].activeSelf)
        {
            dialogs[1].SendMessage("Disappear");
        }

        if (dialogs[0].activeSelf)
        {
            dialogs[0].SendMessage("Disappear");
        }
    }

    /// <summary>
    /// Acts only in the Game scene. Under tunichRules only a mode 0 game can unlock Hard. Otherwise
    /// mode 0 unlocks Medium and mode 1 unlocks Hard, each from GameController.lastScore. Example:
    /// mode 0 with lastScore 640 and Medium locked shows the Medium unlock, and Hard is not checked
    /// in that mode even at 1200.
    /// </summary>
    private void CheckIfUnlockSomething()
    {
        if (SceneManager.GetActiveScene().name == "Main")
        {
            return;
        }

        if (SceneManager.GetActiveScene().name == "Game")
        {
            if (GameSettings.tunichRules)
            {
                if (isUnlockedHard == 1)
                {
                    return;
                }

                int score = GameObject.Find("GameController").GetComponent<GameController>().lastScore;
                if (Constants.mode == 0)
                {
                    if (isUnlockedHard == 1)
                    {
                        return;
                    }

                    if (score >= instance.ScoreToHard)
                    {
                        //UNLOCK HARD
                        ShowUnlockedHard();
                    }
                }
            }
            else
            {
                if (isUnlockedHard == 1 && IsUnlockedMedium == 1)
                {
                    return;
                }

                int score = GameObject.Find("GameController").GetComponent<GameController>().lastScore;
                if (Constants.mode == 0)
                {
                    if(IsUnlockedMedium == 1)
                    {
                        return;
                    }

                    if (score >= instance.ScoreToMedium)
                    {
                        //UNLOCK MEDIUM
                        ShowUnlockedMedium();
                    }
                }
                else if (Constants.mode == 1)
                {
                    if (isUnlockedHard == 1)
                    {
                        return;
                    }

                    if (score >= instance.ScoreToHard)
                    {
                        //UNLOCK HARD
                        ShowUnlockedHard();
                    }
                }
            }
        }
    }

    private void ClickPlay()
    {
        //cambiar la dificultad
        dialogs[1].SendMessage("Disappear");
        // Invoke calls NewGame by name after 0.5 seconds, so the dialog's disappear animation
        // starts before the scene changes.
        Invoke("NewGame", 0.5f);
    }

    private void NewGame()
    {
        if (SceneManager.GetActiveScene().name == "Game")
        {
            GameObject.Find("GameController").SendMessage("Save");
            // Level 0 maps to mode 1 and level 1 to mode 2, so the new game starts in the
            // difficulty just unlocked. The mode is also saved in plain PlayerPrefs.
            Constants.mode = titleUnlocked.GetComponent<LabelTextLevel>().level + 1;
            PlayerPrefs.SetInt("mode", Constants.mode);
        }
        else if (SceneManager.GetActiveScene().name == "Main")
        {
            // In Main the current mode is passed to the object named "ModeConainer", which must
            // match that spelling.
            GameObject.Find("ModeConainer").SendMessage("SelectMode", Constants.mode);
        }
        SceneManager.LoadScene("Game");
    }

    /// <summary>
    /// Returns false at the first active dialog and logs its name. Returns true only when none is
    /// active, including for an empty list.
    /// </summary>
    public bool isAllDeactive()
    {
        foreach (GameObject g in dialogs)
        {
            if (g.activeSelf)
            {
                Debug.Log("IS ACTIVE " + g.name);
                return false;
            }
        }
        Debug.Log("NO ACTIVE dialogs found in" + gameObject.name);
        return true;
    }
}
