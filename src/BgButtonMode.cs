/*
 * Colours the mode label with the theme's ON colour while this object is enabled and with the OFF
 * colour when it is disabled.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class BgButtonMode : MonoBehaviour {

    public Text text;

    private void OnEnable()
    {
        text.color = Constants.uiLabelModeON[Constants.theme];
    }

    private void OnDisable () {
        text.color = Constants.uiLabelModeOFF[Constants.theme];
    }
}
