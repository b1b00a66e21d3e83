/*
 * Handles a menu's buttons: sound and music toggles, social and mail links, and scene changes to
 * the tutorial or main scene. Start checks once whether the Facebook Android app is installed and
 * caches the answer. ClickFB then uses it to choose between the app's page link and the web page.
 * The click handlers are private, so they are reached by name, since Unity's SendMessage can call
 * private methods.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ButtonHandlerInfo : MonoBehaviour
{
    private bool isFaceBookInstalled;
    // Start is called before the first frame update
    void Start()
    {
        // The package scan runs once here rather than on every click, because
        // IsApplicationInstalled walks the whole installed-package list over JNI.
        if (IsApplicationInstalled("com.facebook.katana"))
        {
            isFaceBookInstalled = true;
        }
        else
        {
            isFaceBookInstalled = false;
        }
    }

	private void ClickSound()
	{
        SoundsManager.Instance.ChangeSoundsStatus();
	}

    private void ClickMusic()
	{
        AudioManager.Instance.ChangeSoundsStatus();
    }

    private void ClickFB()
	{
		if (isFaceBookInstalled)
		{
            Application.OpenURL("fb://page/000000000000000");
        }
        else
		{
            Application.OpenURL("https://www.facebook.com/examplegamestudio");
        }
    }

	private void ClickTW()
	{
		Application.OpenURL("https://www.twitter.com/examplegamestudio");
	}

	private void ClickMail()
	{
		Application.OpenURL("mailto:examplegamestudio@example.com");
	}

	private void ClickRestore()
	{
	}

    private void ClickTutorial()
    {
        SceneManager.LoadScene("Tutorial");
    }

    private void ClickMain()
	{
        SceneManager.LoadScene("Main");
    }

    /// <summary>
    /// Goes from the Android UnityPlayer's current activity to its PackageManager and fetches every
    /// installed package. It compares each packageName with the given one, returns true at the
    /// first match and false after the full list.
    /// </summary>
    public bool IsApplicationInstalled(string package)
    {
        AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
        AndroidJavaObject packageManager = currentActivity.Call<AndroidJavaObject>("getPackageManager");

        AndroidJavaObject installedPackages = packageManager.Call<AndroidJavaObject>("getInstalledPackages", 0);
        int size = installedPackages.Call<int>("size");

        for (int i = 0; i < size; i++)
        {
            AndroidJavaObject packageInfo = installedPackages.Call<AndroidJavaObject>("get", i);
            string packageName = packageInfo.Get<string>("packageName");          
            // CompareTo returns 0 when the two names compare as equal, which counts as a match.
            if (packageName.CompareTo(package) == 0)
            {
                return true;
            }
        }
        return false;
    }

    #region purchase-handler
    public void FaildPurchase(string purchase)
    {
        Debug.Log("FAILDS PURCHASE : " + purchase);
    }
    #endregion
}
