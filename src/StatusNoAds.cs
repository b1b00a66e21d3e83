using UnityEngine;

public class StatusNoAds : MonoBehaviour {

	// Use this for initialization
	void Start () {
		if(AdsManager.Instance.IsNoAds())
		{
			gameObject.SetActive(false);
		}
	}
	
	// Update is called once per frame
	void Update () {
		// Hides the object as soon as IsNoAds turns true mid-session. Once hidden, Update stops,
		// so it is never shown again.
		if(AdsManager.Instance.IsNoAds()&&gameObject.activeSelf)
		{
			gameObject.SetActive(false);
		}
	}
}
