/*
 * Keeps a Text showing the current value of a localized string. It sets the text on start or
 * enable, then checks every frame and rewrites it whenever the displayed text differs.
 */
using UnityEngine;
using UnityEngine.UI;
using I2.Loc;

public class TextLocalized : MonoBehaviour
{
	
	private Text text;

	public LocalizedString stringLocalized;

	// Use this for initialization
	void Start ()
	{
		text = GetComponent<Text>();
		text.text = stringLocalized;
	}

	
	void OnEnable ()
	{
		if (text == null) {
			text = GetComponent<Text>();
			text.text = stringLocalized;
		}
	}

	// Update is called once per frame
	void Update ()
	{
		if (text == null) {
			text = GetComponent<Text>();
			text.text = stringLocalized;
		}
		else if (text.text != stringLocalized) {
			text.text = stringLocalized;
		}
	}
}
