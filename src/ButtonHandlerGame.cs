/*
 * Button handlers for the Game scene that forward each action by SendMessage. The pause, store and
 * diamonds-tip dialogs go to AllDialogs, game control goes to GameController, and the magnifier
 * switches the camera and the game-over canvas between two views.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ButtonHandlerGame : MonoBehaviour {

    /*
     * Buttons handler
     */

    private void ClickBack()
    {        
        // The game is saved before Main is loaded, and the interstitial is requested afterwards.
        GameObject.Find("GameController").SendMessage("Save");
        SceneManager.LoadScene("Main");  
        AdsManager.Instance.showInterstitial((int)Constants.placementIndex.BACK_MAIN);
    }

    private void ClickMagnifier()
    {
        GameObject.Find("Main Camera").SendMessage("ChangeX");
        GameObject.Find("CanvasContainer").SendMessage("ShowLastGameFromMagnifier");
    }

    /// <summary>
    /// Undoes ClickMagnifier: the same ChangeX message flips the camera back, and the canvas
    /// returns to the game-over view.
    /// </summary>
    private void ReliseMagnifier()
    {
        GameObject.Find("Main Camera").SendMessage("ChangeX");
        GameObject.Find("CanvasContainer").SendMessage("ShowGameOverFromMagnifier");
    }


    private void ClickNewGameFromGameOver()
    {
        GameObject.Find("GameController").SendMessage("NewGame");        
    }

    private void ClickPause()
    {
        AllDialogs.instance.SendMessage("ShowPause");        
    }

    private void ClickNoAds()
    {
        OBMENO_Analytics.Instance.Purchase("USD", "2.99", "1", "noads", "io.voodoo.hexapop.noads", "gameover", 2.99);        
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

    private void ClickStore()
    {
        AllDialogs.instance.SendMessage("ShowStore");        
    }

    private void ClickInfoScore()
    {
        AllDialogs.instance.SendMessage("ShowTipDiamonds");
    }

    public void  FaildPurchase(string purchase)
    {
        Debug.Log("FAILDS PURCHASE : " + purchase);
    }
}
