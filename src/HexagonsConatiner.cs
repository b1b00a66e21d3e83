/*
 * Places and scales the hexagon board by screen aspect ratio. Awake sets the height to 40 for
 * 9:16, 10:16 and 3:5, 30 for 3:4, and 45 for 2:3, and any other ratio keeps the current position.
 * Start then shrinks the board to 0.8 for 3:4.
 */
using UnityEngine;

public class HexagonsConatiner : MonoBehaviour {


	public GameObject gameController;

	void Awake () {
		SetPositionAtStart ();
	}
	
	void Start () {
		if (AspectHandler.instance.GetRatio () == "3:4") {
			transform.localScale = new Vector3 (0.8f, 0.8f, 0.8f);
		}
	}

	void Update () {
	}

	void SetPositionAtStart()
	{
		if (AspectHandler.instance.GetRatio () == "9:16") {
			transform.position = new Vector3 (0, 40, 0);
		}
		else if (AspectHandler.instance.GetRatio () == "10:16") {
			transform.position = new Vector3 (0, 40, 0);
		}
		else if (AspectHandler.instance.GetRatio () == "3:4") {
			transform.position = new Vector3 (0, 30, 0);
		}
		else if (AspectHandler.instance.GetRatio () == "2:3") {
			transform.position = new Vector3 (0, 45, 0);
		}
		else if (AspectHandler.instance.GetRatio () == "3:5") {
			transform.position = new Vector3 (0, 40, 0);
		}
	}	
}
