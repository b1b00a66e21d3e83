/*
 * Tints the attached Image with the theme's wrong-selection color and reapplies it each frame if
 * it differs. It also holds a refresh-pressed flag that SetRefresh raises and Reset clears.
 */
using UnityEngine;
using UnityEngine.UI;

public class Refresh : MonoBehaviour {
    Image image;
    private bool isRefreshPressed;
	
    void Awake()
    {

    }   
    
    void Start () 
    {
        isRefreshPressed = false;
        image = GetComponent<Image>();
        image.color = Constants.gpHexaSelectionWrong[Constants.theme];
	}

	// Update is called once per frame
	void Update () 
    {
        if(image.color != Constants.gpHexaSelectionWrong[Constants.theme])
        {
            image.color = Constants.gpHexaSelectionWrong[Constants.theme];
        }
	}

    public bool IsRefreshPressed()
    {
        return isRefreshPressed;
    }

    public void Reset()
    {
        isRefreshPressed = false;
    }

    /// <summary>
    /// This method is private, so other objects can reach it only by name, for example through
    /// SendMessage.
    /// </summary>
    void SetRefresh()
    {
        isRefreshPressed = true;
    }
}
