/*
 * Shrinks its GameObject to zero scale on Awake, so it is invisible until rescaled.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class sliceTunich : MonoBehaviour 
{
	void Awake () 
	{
		gameObject.transform.localScale = Vector3.zero;
	}
	
	void Start () 
	{
	}
	
	void Update () {
		
	}
}
