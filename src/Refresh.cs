using UnityEngine;
using UnityEngine.UI;

public class Refresh : MonoBehaviour {
    Image sr;
    private bool isRefreshPressed;
	
    void Awake()
    {

    }   
    
    void Start () 
    {
        isRefreshPressed = false;
        sr = GetComponent<Image>();
        sr.color = Constants.gpHexaSelectionWrong[Constants.theme];
	}

	// Update is called once per frame
	void Update () 
    {
        if(sr.color != Constants.gpHexaSelectionWrong[Constants.theme])
        {
            sr.color = Constants.gpHexaSelectionWrong[Constants.theme];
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

    void SetRefresh()
    {
        isRefreshPressed = true;
    }
}
