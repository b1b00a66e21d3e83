/*
 * Keeps the sprite colour equal to the current theme's cup colour: it is set on Start and OnEnable
 * and checked every frame, so theme changes apply at once.
 */
using UnityEngine;

public class iconCupSwitcher : MonoBehaviour {

	void Start () 
	{
		GetComponent<SpriteRenderer> ().color = Constants.uiCup [ Constants.theme ];
	}

	void OnEnable () 
	{
		GetComponent<SpriteRenderer> ().color = Constants.uiCup [ Constants.theme ];
	}

	/// <summary>
	/// The comparison runs each frame, so a theme switch while the object is active still recolours
	/// it.
	/// </summary>
	void Update () 
	{
		if (GetComponent<SpriteRenderer> ().color != Constants.uiCup[Constants.theme])
		{
			GetComponent<SpriteRenderer> ().color = Constants.uiCup [ Constants.theme ];
		}
	}
}
