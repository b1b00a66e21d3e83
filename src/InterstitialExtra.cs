/*
 * Counts playing time in the Game scene and, once it reaches Constants.timerFSInGame, shows a
 * countdown before an in-game interstitial. Time only adds up while every dialog is closed, ads
 * are not removed and the game is unfinished. The instance survives scene loads, so the count
 * carries on until Reset clears it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class InterstitialExtra : MonoBehaviour
{
    public static InterstitialExtra instance;

    public GameObject AdsCounter;

    float count;
    float countdown = 3;

    private void Awake()
    {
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
        count = 0;
    }

    void Update()
    {
        if (SceneManager.GetActiveScene().name != "Game")
        {
            return;
        }
        if (!AllDialogs.instance.isAllDeactive() || AdsManager.Instance.IsNoAds())
        {
            return;
        }
        if (GameObject.Find("GameController").GetComponent<GameController>().IsFinished())
        {
            return;
        }

        count = count + Time.deltaTime;
        if (count < Constants.timerFSInGame)
        {
            return;
        }

        // With a 60-second timer, a count of 61.2 leaves 1.8, which shows as 2. At a count of 63
        // or more the ad shows and Reset starts the count over.
        float left = Constants.timerFSInGame + countdown - count;
        if (left <= 0)
        {
            AdsManager.Instance.showInterstitial((int)Constants.placementIndex.IN_GAME);
            Reset();
            return;
        }
        AdsCounter.SetActive(true);
        AdsCounter.GetComponentInChildren<Text>().text = Mathf.CeilToInt(left).ToString();
    }

    public void Reset()
    {
        count = 0;
        AdsCounter.SetActive(false);
    }
}
