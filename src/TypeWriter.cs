/*
 * Shows the tutorial's messages one at a time and, as each one finishes, triggers the matching
 * board action. GameSettings.tutorialVersion picks both the message list and the display mode.
 * Version 0 types one character at a time in FixedUpdate with a sound per character, while other
 * versions set the whole text at once and scale it in with an iTween spring. Each StartType call
 * advances index and logs an analytics step for it; Tutorialhandler reads that index to aim its
 * hand and calls StartType again through NewMessage. The first message starts half a second after
 * Start.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections.Generic;
using I2.Loc;

public class TypeWriter : MonoBehaviour 
{
	GameObject gameController;
	GameObject piecesContainer;

	public Text textUI;
	/// <summary>
	/// Awake points this at one of the two lists below, so anything assigned here in the inspector
	/// is replaced.
	/// </summary>
	public List<LocalizedString> messages;
	public List<LocalizedString> messagesTutorial0;
	public List<LocalizedString> messagesTutorial1;

	/// <summary>
	/// True while characters of the current message remain to be typed; only version 0 sets it.
	/// </summary>
	private bool toType;
	[SerializeField]
	private int index;
	private List<char> messageChar;

	/// <summary>
	/// Each character waits steps + 1 FixedUpdate calls, so steps of 2 types one character every
	/// third call.
	/// </summary>
	public int steps;
	public int currentStep;

	void Awake()
	{
		if (GameSettings.tutorialVersion == 0)
		{
			messages = messagesTutorial0;
		}
		else
		{
			messages = messagesTutorial1;
		}
		gameController = GameObject.Find ("GameController");
		piecesContainer = GameObject.Find ("PiecesContainer");
		index = -1;
		// Replaces any inspector-assigned Text with this object's own Text component.
		textUI = GetComponent<Text> ();
		textUI.color = Constants.uiText[Constants.theme];

	}

	void Start () 
	{
		Invoke ( "StartType" , 0.5f);
	}

	public int GetIndex()
	{
		return index;
	}

	/// <summary>
	/// Typing runs on the fixed timestep, so its speed does not depend on frame rate.
	/// </summary>
	void FixedUpdate () 
	{
		if (GameSettings.tutorialVersion == 0)
		{
			if (toType)
			{
				if (messageChar.Count > 0)
				{
					if (currentStep > 0)
					{
						currentStep--;
						return;
					}
					else
					{
						textUI.text += messageChar [0];
						messageChar.RemoveAt (0);
						currentStep = steps;

						// Integer Random.Range excludes its maximum, so the sound index runs from
						// 0 to 6.
						SoundsManager.Instance.PLAY_sound_type(Random.Range(0,7));
					}
				}
				else
				{
					// Once the message runs out: 0 and 2 show the button, 1 moves pieces in, 3 and
					// 4 generate new pieces before moving them in, 6 enables the Tunich collider,
					// and 5 and 7 do nothing.
					toType = false;
					if (index == 0 || index == 2)
					{
						Tutorialhandler.instance.ShowButton ();
					}
					else if (index == 1)
					{
						gameController.GetComponent<GameController> ().MoveINPieces ();
					}
					else if (index == 3 || index == 4)
					{
						piecesContainer.GetComponent<PiecesController> ().GeneratePieces ();
						gameController.GetComponent<GameController> ().MoveINPieces ();
					}
					else if (index == 6)
					{
						GameObject.Find ("Tunich").GetComponent<Tunich>().ActiveCollider();
					}
				}
			}
		}
	}

	public void StopType()
	{
		toType = false;
		textUI.text = string.Empty;
	}

	public void StartType()
	{
		// The index advances before use, so messages must hold at least index + 1 entries or the
		// lookup throws.
		index++;

		RegisterEvent (index);

		if (GameSettings.tutorialVersion == 0)
		{
			
			// ToString resolves the localized text at this moment, and its characters are copied
			// into a list that FixedUpdate consumes from the front.
			messageChar = new List<char> (messages [ index ].ToString ().ToCharArray ());
			textUI.text = string.Empty;
			currentStep = steps;

			toType = true;
		}
		else
		{
			// Starting from zero scale lets the spring tween grow the message into view.
			transform.localScale = Vector3.zero;
		
			textUI.text = messages [ index ];
			// iTween calls OnStartAnim and OnAppearComplete by name on this GameObject when the
			// half-second tween starts and ends.
			iTween.ScaleTo (gameObject, iTween.Hash ("scale", Vector3.one, "time", 0.5f, "oncomplete", "OnAppearComplete", "onstart", "OnStartAnim", "easetype", iTween.EaseType.spring));
		}
	}

	void OnStartAnim()
	{
		Tutorialhandler.instance.DeactiveHandHelper ();
	}

	/// <summary>
	/// Version 1 counterpart of the end-of-typing actions: 0 moves pieces in, 1 generates pieces
	/// and moves them in, and 3 shows the button.
	/// </summary>
	void OnAppearComplete()
	{
		if (index == 0)
		{
			gameController.GetComponent<GameController> ().MoveINPieces ();
		}
		else if (index == 1)
		{
			piecesContainer.GetComponent<PiecesController> ().GeneratePieces ();
			gameController.GetComponent<GameController> ().MoveINPieces ();
		}
		else if (index == 3)
		{
			Tutorialhandler.instance.ShowButton ();
		}
	}

	void AppearHand()
	{
		Tutorialhandler.instance.ActiveHandHelper ();
	}

	/// <summary>
	/// Maps the message index to analytics calls, and the mapping differs by version. Version 0
	/// logs nothing for index 2, and version 1 logs nothing past index 3. In version 1, indices 1
	/// and 2 each log two calls.
	/// </summary>
	void RegisterEvent(int _index)
	{
		switch(_index)
		{
			case 0:
				if (GameSettings.tutorialVersion == 0)
				{
					OBMENO_Analytics.Instance.DesignEvent_Tutorial (0, 2, string.Empty);
				}
				else
				{
					OBMENO_Analytics.Instance.DesignEvent_Tutorial (1, 0, string.Empty);
				}
				break;

			case 1:
				if (GameSettings.tutorialVersion == 0)
				{
					OBMENO_Analytics.Instance.DesignEvent_Tutorial (1, 0, string.Empty);
				}
				else
				{
					OBMENO_Analytics.Instance.DesignEvent_Tutorial (1, 1, string.Empty);
					OBMENO_Analytics.Instance.DesignEvent_Tutorial (2, 0, string.Empty);
				}
				break;

			case 2:
				if (GameSettings.tutorialVersion == 0)
				{
					return;
				}
				
				OBMENO_Analytics.Instance.DesignEvent_Tutorial (2, 1, string.Empty);
				OBMENO_Analytics.Instance.DesignEvent_Tutorial (3, 0, string.Empty);
				break;
			
			case 3:
				if (GameSettings.tutorialVersion == 0)
				{
					OBMENO_Analytics.Instance.DesignEvent_Tutorial (2, 0, string.Empty);
				}
				else
				{
					OBMENO_Analytics.Instance.DesignEvent_Tutorial (3, 1, "finish");
				}
				break;

			case 4:
				if (GameSettings.tutorialVersion == 0)
				{
					OBMENO_Analytics.Instance.DesignEvent_Tutorial (2, 1, "fillHexagon");
				}
				break;

			case 5:
				if (GameSettings.tutorialVersion == 0)
				{
					OBMENO_Analytics.Instance.DesignEvent_Tutorial (2, 1, "fillColorHexagon");
				}
				break;

			case 6:
				if (GameSettings.tutorialVersion == 0)
				{
					OBMENO_Analytics.Instance.DesignEvent_Tutorial (3, 0, string.Empty);
				}
				break;

			case 7:
				if (GameSettings.tutorialVersion == 0)
				{
					OBMENO_Analytics.Instance.DesignEvent_Tutorial (3, 1, string.Empty);
				}

				break;
		}
	}
}
