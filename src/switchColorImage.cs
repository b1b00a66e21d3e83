/*
 * Keeps the UI Image colour at the current theme's text colour: it is set on Start and OnEnable
 * and corrected in Update whenever it differs.
 */
using UnityEngine;
using UnityEngine.UI;

public class switchColorImage : MonoBehaviour {

	// Use this for initialization
	void Start () {
		GetComponent<Image>().color = Constants.uiText[Constants.theme];
	}

	void OnEnable () 
	{
		GetComponent<Image>().color = Constants.uiText[Constants.theme];
	}

	void Update () 
	{
		// Checking every frame catches theme changes made while the object stays enabled.
		if (GetComponent<Image>().color != Constants.uiText [ Constants.theme ])
		{
			GetComponent<Image>().color = Constants.uiText [ Constants.theme ];
		}
	}
}
