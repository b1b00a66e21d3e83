/*
 * Plays the shared button sound on every click of the Button on the same object, which
 * RequireComponent guarantees is present.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
public class ClickSound : MonoBehaviour
{
	/// <summary>
	/// Looked up on each access rather than cached.
	/// </summary>
	Button button
	{
		get
		{
			return GetComponent<Button>();
		}
	}
	// Start is called before the first frame update
	void Start()
    {
        button.onClick.AddListener(() =>
        {
            Play_sound_Button();
        }
        );
    }

    private void Play_sound_Button()
	{
        SoundsManager.Instance.PLAY_sound(SoundsManager.Instance.sfx_button, SoundsManager.Instance.adButtons);
    }
}
