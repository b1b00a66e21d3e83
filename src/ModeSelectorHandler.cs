/*
 * On start, marks the current mode: it stores the mode in Constants.mode, shows only that mode's
 * selection object, and asks the best-score object to refresh through SetTextMode. ChangeTexts
 * gives each mode label the theme's on or off color.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ModeSelectorHandler : MonoBehaviour
{
    public List<GameObject> selected;//per mode, has BgButtonMode
    public List<Text> labels;
    public GameObject bestScore;

    void Start()
    {
        SelectMode(Constants.mode);
    }

    private void SelectMode(int mode)
    {
        Constants.mode = mode;
        for (int i = 0; i < selected.Count; i++)
        {
            selected[i].SetActive(i == mode);
        }
        bestScore.SendMessage("SetTextMode");
    }

    public void ChangeTexts()
    {
        for (int i = 0; i < labels.Count; i++)
        {
            if (i == Constants.mode)
            {
                labels[i].color = Constants.uiLabelModeON[Constants.theme];
            }
            else
            {
                labels[i].color = Constants.uiLabelModeOFF[Constants.theme];
            }
        }
    }
}
