/*
 * Shows the total diamonds earned in a Text, tinted with the current theme's diamond color, and
 * reports that amount to analytics each time SetText runs.
 */
using UnityEngine;
using UnityEngine.UI;
using GameAnalyticsSDK;


public class TextFinalDiamonds : MonoBehaviour {

	// Use this for initialization
	void Awake () {
		GetComponent<Text>().color = Constants.uiDiamonds[Constants.theme];
		GetComponent<Text>().text=string.Empty;
	}

	/// <summary>
	/// Each call sends another analytics resource event, so calling it twice reports the same
	/// diamonds again.
	/// </summary>
	void SetText(){
		GetComponent<Text>().text=CounterCompletedHexagons.instance.TotalDiamondsEarned.ToString();
		OBMENO_Analytics.Instance.ResourcesEvent_EarnedDiamonds (GAResourceFlowType.Source, Constants.GA_diamonds, CounterCompletedHexagons.instance.TotalDiamondsEarned, Constants.GA_reward, "gameOverDiamonds");
	}
}
