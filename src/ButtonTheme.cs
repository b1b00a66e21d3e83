/*
 * Flips Constants.theme between 0 and 1 on click, logs the change, and has the linked
 * ModeSelectorHandler refresh its texts.
 */
using UnityEngine;

public class ButtonTheme : MonoBehaviour
{
    private void OnMouseDown()
	{
        ClickTheme();
	}

    public GameObject theme;

    public void ClickTheme()
	{
		// Any theme other than 0 becomes 0.
		if (Constants.theme == 0)
		{
            Constants.theme = 1;
            OBMENO_Analytics.Instance.CustomEvent_Theme(true);
        }
		else
		{
            Constants.theme = 0;
            OBMENO_Analytics.Instance.CustomEvent_Theme(false);
        }
        theme.GetComponent<ModeSelectorHandler>().ChangeTexts();
    }
}
