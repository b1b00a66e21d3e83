/*
 * Provides DeactiveGO, which switches off the GameObject this component sits on.
 */
using UnityEngine;

public class dialogRateAnimController : MonoBehaviour 
{
	void DeactiveGO()
	{
		gameObject.SetActive (false);
	}
}
