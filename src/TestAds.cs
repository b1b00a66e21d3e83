using UnityEngine;

public class TestAds : MonoBehaviour {

	[SerializeField]
	private int clicks;

	// Use this for initialization
	void Start () {
		clicks=0;
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void OnMouseDown(){
		clicks++;
		if (clicks==10)
		{
			AllDialogs.instance.SendMessage ("ShowTestAds");
			clicks = 0;
		}

	}
}
