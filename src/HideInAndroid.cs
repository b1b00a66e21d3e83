using UnityEngine;

public class HideInAndroid : MonoBehaviour {

	/// <summary>
	/// Deactivates this object the first time it starts, on Android only.
	/// </summary>
	void Start () {
#if UNITY_ANDROID
		gameObject.SetActive (false);
#endif
	}

	void Update () {
	}
}
