/*
 * Persistent bootstrap object that fixes app-wide settings and picks the first scene. Awake
 * detects a Russian system language, disables multi-touch, keeps a single instance, wipes all
 * PlayerPrefs when Constants.resetAtStar is set, caches the screen aspect label and loads the
 * theme. Start then loads Tutorial, Main or Game. canTouch is the shared flag that AllDialogs
 * switches off while a dialog is open, and the theme is saved back on pause or quit.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class AspectHandler : MonoBehaviour {
    public string aspect = string.Empty;
    public Font russianFont;
    public bool isRussian;

    public static AspectHandler instance;
    public bool tutorialShown;
    public bool canTouch;

    public bool registerTutorialEvents;

    void Awake()
    {
        registerTutorialEvents = false;
        Input.multiTouchEnabled = false;
        isRussian = false;
        if(Application.systemLanguage== SystemLanguage.Russian)
        {
            isRussian = true;
        }            
        // The language is read before this check, but a duplicate is destroyed before it can wipe
        // prefs or reload the theme.
        if (instance != null && instance != this)
        {
            Destroy(gameObject);
            return;
        }
        DontDestroyOnLoad(gameObject);
        instance = this;

        canTouch = true;
        if (Constants.resetAtStar)
        {
            PlayerPrefs.DeleteAll();
        }
        if (aspect==string.Empty)
        {
            aspect = GetRatio();
        }

        // The theme defaults to 1 when nothing is saved.
        Constants.theme = PlayerPrefs.GetInt("theme", 1);

    }

    // Use this for initialization
    void Start ()
    {        
        ChooseSceneToLaunch();        
    }

    void ChooseSceneToLaunch()
    {
        // The first launch goes to Tutorial and marks it done. Later launches go to Main unless
        // GameSettings.startFromGame is on. In that case the first launch under the setting only
        // records it, and after that Game is loaded when the saved mode (mode 1 treated as 0) has
        // a positive stored score and is not marked finished.
        if (PlayerPrefs.GetInt("madeTutorialAtStart", 0)==0)
        {
            tutorialShown = false;
            registerTutorialEvents = true;
            SceneManager.LoadScene("Tutorial");
            PlayerPrefs.SetInt("madeTutorialAtStart", 1);

            OBMENO_Analytics.Instance.DesignEvent_FirstTimeLaunch();


        }else
        {
            string sceneToLoad = "Main";
            if (GameSettings.startFromGame)
            {
                if (PlayerPrefs.GetInt("startFromGame", 0)==0)
                {
                    PlayerPrefs.SetInt("startFromGame", 1);
                }
                else
                {                    
                    int mode = PlayerPrefs.GetInt("mode", 0);
                    if (mode == 1)
                    {
                        mode = 0;
                    }
                    Constants.mode = mode;
                    Debug.Log("mode =" + Constants.mode);
                    if (SecurePlayerPrefs.GetInt("score"+ mode.ToString(), "!074"+mode.ToString())>0 && !PlayerPrefsX.GetBool("isFinished" + mode.ToString(), false)) {
                        sceneToLoad = "Game";
                    }
                }
            }
            registerTutorialEvents = false;
            tutorialShown = true;
            SceneManager.LoadScene(sceneToLoad);
        }
    }

    void Update ()
	{		
	}

    /// <summary>
    /// Caches and returns a label when width/height is within 0.01 of a known portrait ratio:
    /// 1080x1920 gives 0.5625 and "9:16", and 1536x2048 gives 0.75 and "3:4". Anything else,
    /// including landscape, falls back to "9:16".
    /// </summary>
    public string GetRatio()
    {
        if (aspect != string.Empty)
        {
            return aspect;
        }

        float screenRatio = (float)Screen.width / Screen.height;

        float ratio9_16 = 9f / 16f;//9/16 --standard
        float ratio10_16 = 10f / 16f;//10/16
        float ratio3_4 = 3f / 4f;//3/4
        float ratio2_3 = 2f / 3f;//2/3
        float ratio3_5 = 3f / 5f;//3/5
        if (Mathf.Abs(screenRatio - ratio9_16) < 0.01f)
        {
            aspect = "9:16";
            return aspect;
        }
        if (Mathf.Abs(screenRatio - ratio10_16) < 0.01f)
        {
            aspect = "10:16";
            return aspect;
        }
        if (Mathf.Abs(screenRatio - ratio3_4) < 0.01f)
        {
            aspect = "3:4";
            return aspect;
        }
        if (Mathf.Abs(screenRatio - ratio2_3) < 0.01f)
        {
            aspect = "2:3";
            return aspect;
        }
        if (Mathf.Abs(screenRatio - ratio3_5) < 0.01f)
        {
            aspect = "3:5";
            return aspect;
        }
        aspect = "9:16";
        return aspect;

    }

    private void OnApplicationPause(bool pauseStatus)
    {
        Save();
    }
    private void OnApplicationQuit()
    {
        Save();
    }
  

    private void Save()
    {
        PlayerPrefs.SetInt("theme", Constants.theme);
    }
}
