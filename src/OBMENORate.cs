/*
 * Runs the rate-the-game dialog from one instance that survives scene loads. ShowRate opens the
 * dialog unless the rated flag in PlayerPrefs is 1. ClickRate sets that flag, opens the store page
 * and plays the disappear animation; ClickLater only plays the animation.
 */
using System.Collections.Generic;
using UnityEngine;

public class OBMENORate : MonoBehaviour
{
    public static OBMENORate instance;

    public List<string> dialogTitle;//0 English, 1 Russian
    public GameObject dialog;
    public string storeUrl;

    public int languageIndex;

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

        languageIndex = 0;
        if (Application.systemLanguage == SystemLanguage.Russian)
        {
            languageIndex = 1;
        }
    }

    public void ShowRate()
    {
        if (PlayerPrefs.GetInt("rated", 0) == 1)
        {
            return;
        }
        dialog.SetActive(true);
    }

    public bool IsShowing()
    {
        // Stays true after Close until something deactivates the dialog, because Close only fires
        // the animation trigger.
        return dialog.activeSelf;
    }

    private void Close()
    {
        dialog.GetComponent<Animator>().SetTrigger("disappear");
    }

    /*****************************
     * Buttons handlers
    *******************************/

    private void ClickRate()
    {
        PlayerPrefs.SetInt("rated", 1);
        Application.OpenURL(storeUrl);
        Close();
    }

    private void ClickLater()
    {
        Close();
    }
}
