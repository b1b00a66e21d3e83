/*
 * Gives the attached Text and/or Image the theme's current-score color and reapplies it each
 * frame, so a theme change is picked up. While the game controller reports a free refresh, the
 * Text shows the localized free label; otherwise it shows the fixed cost 250.
 */
using UnityEngine;
using UnityEngine.UI;
using I2.Loc;

public class ReloadCostColor : MonoBehaviour 
{
    public LocalizedString free;
    public GameObject gameController;

    void Awake()
    {
        // The scene needs an object named GameController, because Update reads FreeRefresh from it
        // every frame.
        gameController = GameObject.Find("GameController");
    }

	void Start () 
    {

        if(GetComponent<Text>())
        {
            GetComponent<Text>().color = Constants.gpCurrentScoreColor[Constants.theme];
        }
        if(GetComponent<Image>())
        {
            GetComponent<Image>().color = Constants.gpCurrentScoreColor[Constants.theme];
        }
	}
	
	void Update () 
    {
        if (GetComponent<Text>())
        {
            if (GetComponent<Text>().color != Constants.gpCurrentScoreColor[Constants.theme])
            {
                GetComponent<Text>().color = Constants.gpCurrentScoreColor[Constants.theme];
            }
            if(gameController.GetComponent<GameController>().FreeRefresh)
            {
                // The text is written only when it differs, so the same string is not reassigned
                // every frame.
                if (GetComponent<Text>().text != free)
                {
                    GetComponent<Text>().text = free;
                }
            }
            else
            {
                if (GetComponent<Text>().text != "250")
                {
                    GetComponent<Text>().text = "250";
                }
            }

        }

        if (GetComponent<Image>() && GetComponent<Image>().color != Constants.gpCurrentScoreColor[Constants.theme])
        {
            GetComponent<Image>().color = Constants.gpCurrentScoreColor[Constants.theme] ;
        }
	}
}
