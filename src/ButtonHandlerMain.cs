/*
 * Handles the main screen's buttons: starting a game, opening the store or info scene, turning ads
 * off, and showing achievements or the leaderboard, mostly by forwarding to shared singletons.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ButtonHandlerMain : MonoBehaviour
{
    private void ClickPlay()
	{
		// Under tunichRules a stored mode 1 is turned into mode 0 before the game scene loads.
		if (GameSettings.tunichRules && Constants.mode == 1)
		{
            Constants.mode = 0;
		}
        SceneManager.LoadScene("Game");
    }

    private void ClickStore()
	{
        AllDialogs.instance.SendMessage("ShowStore");
    }

    private void ClickInfo()
	{
        SceneManager.LoadScene("Info");
    }

    private void ClickNoAds()
	{
        // Logs a fixed 2.99 USD purchase event, then asks AdsManager by name to switch ads off.
        OBMENO_Analytics.Instance.Purchase("USD", "2.99", "1", "noads", "com.example.hexapop.noads", "main", 2.99);
        AdsManager.Instance.SendMessage("SetNoAds");
    }

    private void ClickGC()
	{
        SocialManager.Instance.ShowAchievement();
    }

    private void ClickLB()
    {
        SocialManager.Instance.ShowLeaderBoard();
    }

    #region purchase-handler
    public void FaildPurchase(string purchase)
    {
        Debug.Log("FAILDS PURCHASE : " + purchase);
    }
    #endregion
}
