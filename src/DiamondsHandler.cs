/*
 * Shows the player's diamond balance, keeps its icon and text on the theme color, and spends or
 * adds diamonds. The balance lives in SecurePlayerPrefs under "_dm" and is read back from there
 * before each change, so the label is display only. A refresh of the pieces costs 250 diamonds,
 * and with too few the store opens instead.
 */
using UnityEngine;
using UnityEngine.UI;

public class DiamondsHandler : MonoBehaviour
{
    public SpriteRenderer ic;
    public Text tx;

    private int refreshprice;

    // Start is called before the first frame update
    void Awake()
    {
        refreshprice = 250;
        ic.color = Constants.uiDiamonds[Constants.theme];
        tx.color = Constants.uiDiamonds[Constants.theme];
    }

    private int GetRefreshPrice()
    {
        return refreshprice;
    }

    void Start()
    {
        tx.text = SecurePlayerPrefs.GetInt("_dm", "13210!diamonds").ToString();
    }


    // Update is called once per frame
    void Update()
    {
        // Polled each frame, so a theme switch recolors both without a call from outside.
        if (ic.color != Constants.uiDiamonds[Constants.theme])
        {
            ic.color = Constants.uiDiamonds[Constants.theme];
        }

        if (tx.color != Constants.uiDiamonds[Constants.theme])
        {
            tx.color = Constants.uiDiamonds[Constants.theme];
        }
    }

    private void AddDiamonds(int toAdd)
    {
        SoundsManager.Instance.PLAY_sound(SoundsManager.Instance.sfx_diamonds_added, SoundsManager.Instance.adGeneric);
        int newValue = toAdd + SecurePlayerPrefs.GetInt("_dm", "13210!diamonds");
        SecurePlayerPrefs.SetInt("_dm", newValue, "13210!diamonds");
        tx.text = newValue.ToString();
        tx.gameObject.GetComponent<Animator>().SetTrigger("pulseText");
    }

    /// <summary>
    /// Subtracts without a balance check; RemoveForRefresh makes that check before calling.
    /// </summary>
    private void RemoveDiamonds(int toRemove)
    {
        SoundsManager.Instance.PLAY_sound(SoundsManager.Instance.sfx_diamonds_removed, SoundsManager.Instance.adGeneric);
        int newValue = SecurePlayerPrefs.GetInt("_dm", "13210!diamonds") - toRemove;
        SecurePlayerPrefs.SetInt("_dm", newValue, "13210!diamonds");
        tx.text = newValue.ToString();
        tx.gameObject.GetComponent<Animator>().SetTrigger("pulseText");
    }

    private void RemoveForRefresh()
    {
        // Example: a balance of 300 drops to 50, the refresh is triggered, pieces are moved out
        // and a sink of 250 is reported. A balance of 200 only opens the store.
        if (SecurePlayerPrefs.GetInt("_dm", "13210!diamonds") >= refreshprice)
        {
            RemoveDiamonds(refreshprice);
            GameObject.Find("GameController").GetComponent<GameController>().refresh.GetComponent<Refresh>().SendMessage("SetRefresh");
            GameObject.Find("GameController").GetComponent<GameController>().MoveOUTPieces();
            OBMENO_Analytics.Instance.ResourcesEvent_ReloadTriangles(GameAnalyticsSDK.GAResourceFlowType.Sink, Constants.GA_diamonds, refreshprice, Constants.GA_boost, "reloadBoost");
        }
        else
        {
            AllDialogs.instance.SendMessage("ShowStore");
        }
    }

    /// <summary>
    /// Same refresh as RemoveForRefresh, with no charge and no analytics event.
    /// </summary>
    private void RemoveForFree()
    {
        GameObject.Find("GameController").GetComponent<GameController>().refresh.GetComponent<Refresh>().SendMessage("SetRefresh");
        GameObject.Find("GameController").GetComponent<GameController>().MoveOUTPieces();
    }

    private void OnMouseDown()
    {
        AllDialogs.instance.SendMessage("ShowStore");
    }
}
