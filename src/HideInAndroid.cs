using UnityEngine;

public class HideInAndroid : MonoBehaviour {

	/// <summary>
	/// Deactivates this object the first time it starts, on any platform.
	/// </summary>
	void Start () {
		gameObject.SetActive (false);
	}

	void Update () {
	}
}
