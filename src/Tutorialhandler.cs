/*
 * Runs the tutorial scene's button, back button and pointing hand, with
 * GameSettings.tutorialVersion choosing between two flows. The component exposes itself through
 * the static instance, so TypeWriter can show the button and hide the hand. In turn, this class
 * reads TypeWriter's message index to decide which piece the hand points at and where it should
 * move. In version 0, each button press types the next message until the fourth press loads the
 * Game scene; in other versions a press loads Game at once. The hand is shown only outside version
 * 0, placed over a GameController piece, with its target offsets shrunk on 3:4 screens.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Tutorialhandler : MonoBehaviour 
{
	/// <summary>
	/// Set in Awake; if more than one Tutorialhandler wakes, the last one replaces the earlier
	/// ones.
	/// </summary>
	public static Tutorialhandler instance;
	public GameObject button;
	public GameObject message;
	/// <summary>
	/// Button presses counted in version 0 only; Awake resets the count to zero.
	/// </summary>
	public int clicks;
	public GameObject gameController;
	public GameObject backButton;
	public GameObject handHelper;
	public GameObject pieceTutorial;
	/// <summary>
	/// Multiplier for the hand's target offsets: 1 normally and 0.8 on a 3:4 ratio, so an offset of
	/// 26 becomes 20.8.
	/// </summary>
	private float scaler;

	void Awake()
	{
		clicks = 0;
		instance = this;
		scaler = 1;

		// In version 1 the button starts at zero scale, so it is not visible at first.
		if (GameSettings.tutorialVersion == 1)
		{
			button.transform.localScale = Vector3.zero;
		}

		// Matches AspectHandler's ratio string exactly; any other ratio keeps scaler at 1 and
		// leaves the hand at its set scale.
		if (AspectHandler.instance.GetRatio() == "3:4")
		{
			scaler = 0.8f;
			handHelper.transform.localScale = new Vector3 (0.8f, 0.8f, 0.8f);
		}
		
	}

	void Start()
	{
		// The flag is read before it is set at the end of Start, so on a first run the back button
		// stays hidden and it appears only on later visits.
		if (AspectHandler.instance.tutorialShown)
		{
			backButton.SetActive(true);
		}
		else
		{
			backButton.SetActive(false);
		}
		
		DeactiveHandHelper ();

		AspectHandler.instance.tutorialShown = true;
	}

	public void ActiveHandHelper()
	{
		// Version 0 never shows the hand.
		if (GameSettings.tutorialVersion == 0)
		{
			return;
		}

		// Hiding first stops any running tween on the hand, and it stays hidden if no piece is
		// found below.
		DeactiveHandHelper ();
		// returnPiece also writes the hand's destination, so it must run before the hand is
		// activated.
		GameObject _piece = returnPiece ();

		if (_piece == null)
		{
			return;
		}

		// Copies the piece's x and y, while z is fixed at -90 whatever the piece's depth.
		handHelper.transform.position = new Vector3 (_piece.transform.position.x, _piece.transform.position.y, -90);
		// The sprite is picked by the piece's colour index into ImageLoader's pieceSlice, so that
		// index must be in range.
		pieceTutorial.GetComponent<SpriteRenderer>().sprite = ImageLoader.instance.pieceSlice [ _piece.GetComponent<Piece>().indexSpriteColor ];

		// The angle is 240 minus 60 times the rotation index: index 2 gives 120 and index 4 gives
		// 0, while 5 or any other value falls to -60.
		switch(_piece.GetComponent<Piece>().rotationIndex)
		{
			case 0: pieceTutorial.transform.localRotation = Quaternion.Euler (0, 0, 240);
				break;
			case 1: pieceTutorial.transform.localRotation = Quaternion.Euler (0, 0, 180);
				break;
			case 2: pieceTutorial.transform.localRotation = Quaternion.Euler (0, 0, 120);
				break;
			case 3: pieceTutorial.transform.localRotation = Quaternion.Euler (0, 0, 60);
				break;
			case 4: pieceTutorial.transform.localRotation = Quaternion.Euler (0, 0, 0);
				break;
			default: pieceTutorial.transform.localRotation = Quaternion.Euler (0, 0, -60);
				break;
		}

		handHelper.SetActive (true);
	}

	/// <summary>
	/// Picks the first piece that is on, in slot order 0, 1, 2, for the current message index,
	/// writes the hand's target into HandDirectionHelperTutorial, and returns that piece.
	/// </summary>
	GameObject returnPiece()
	{
		if (GetTypeIndex () == 0)
		{
			if ( gameController.GetComponent<GameController>()._pieces [ 0 ].GetComponent<Piece>().isOn )
			{
				Vector3 _destination = Vector3.zero;

				int _rotationIndex = gameController.GetComponent<GameController>()._pieces [ 0 ].GetComponent<Piece>().rotationIndex;

				_destination = gameController.GetComponent<GameController>()._hexagons [ 4 ].transform.position;

				// If hexagon 4 already lists this piece's rotation index as filled, the target
				// moves to hexagon 0; for example, rotation 3 with 3 in that list sends the hand
				// to hexagon 0.
				if (gameController.GetComponent<GameController>()._hexagons [ 4 ].GetComponent<Hexagon>().elementsFilled.Contains(_rotationIndex))
				{
					_destination = gameController.GetComponent<GameController>()._hexagons [ 0 ].transform.position;
				}

				// The offsets scale with scaler: at 0.8, x grows by 20.8 and y by 4.
				_destination.x += 26 * scaler;
				_destination.y += 5 * scaler;
				handHelper.GetComponent<HandDirectionHelperTutorial>().destination = _destination;
				return gameController.GetComponent<GameController>()._pieces [ 0 ];
			}
			else if ( gameController.GetComponent<GameController>()._pieces [ 1 ].GetComponent<Piece>().isOn )
			{
				// Piece 1 always targets hexagon 4, with its own offset and no filled check.
				Vector3 _destination = gameController.GetComponent<GameController>()._hexagons [ 4 ].transform.position;
				_destination.x -= 13 * scaler;
				_destination.y += 26 * scaler;
				handHelper.GetComponent<HandDirectionHelperTutorial>().destination = _destination;
				return gameController.GetComponent<GameController>()._pieces [ 1 ];
			}
			else if ( gameController.GetComponent<GameController>()._pieces [ 2 ].GetComponent<Piece>().isOn )
			{
				Vector3 _destination = Vector3.zero;

				int _rotationIndex = gameController.GetComponent<GameController>()._pieces [ 2 ].GetComponent<Piece>().rotationIndex;

				_destination = gameController.GetComponent<GameController>()._hexagons [ 4 ].transform.position;

				if (gameController.GetComponent<GameController>()._hexagons [ 4 ].GetComponent<Hexagon>().elementsFilled.Contains(_rotationIndex))
				{
					_destination = gameController.GetComponent<GameController>()._hexagons [ 0 ].transform.position;
				}

				_destination.x += 26 * scaler;
				_destination.y += 5 * scaler;
				handHelper.GetComponent<HandDirectionHelperTutorial>().destination = _destination;
				return gameController.GetComponent<GameController>()._pieces [ 2 ];
			}
		}
		else if (GetTypeIndex () == 1)
		{
			// For index 1, every piece targets hexagon 2 with the same scaled offset of +13 and
			// -13; only the returned piece differs.
			if ( gameController.GetComponent<GameController>()._pieces [ 0 ].GetComponent<Piece>().isOn )
			{
				Vector3 _destination = gameController.GetComponent<GameController>()._hexagons [ 2 ].transform.position;
				_destination.x += 13 * scaler;
				_destination.y -= 13 * scaler;

				handHelper.GetComponent<HandDirectionHelperTutorial>().destination = _destination;
				return gameController.GetComponent<GameController>()._pieces [ 0 ];
			}
			else if ( gameController.GetComponent<GameController>()._pieces [ 1 ].GetComponent<Piece>().isOn )
			{
				Vector3 _destination = gameController.GetComponent<GameController>()._hexagons [ 2 ].transform.position;
				_destination.x += 13 * scaler;
				_destination.y -= 13 * scaler;

				handHelper.GetComponent<HandDirectionHelperTutorial>().destination = _destination;
				return gameController.GetComponent<GameController>()._pieces [ 1 ];
			}
			else if ( gameController.GetComponent<GameController>()._pieces [ 2 ].GetComponent<Piece>().isOn )
			{
				Vector3 _destination = gameController.GetComponent<GameController>()._hexagons [ 2 ].transform.position;
				_destination.x += 13 * scaler;
				_destination.y -= 13 * scaler;

				handHelper.GetComponent<HandDirectionHelperTutorial>().destination = _destination;
				return gameController.GetComponent<GameController>()._pieces [ 2 ];
			}
		}

		// Reached when the index is neither 0 nor 1, or when none of the three pieces is on;
		// ActiveHandHelper then leaves the hand hidden.
		return null;
	}

	public void DeactiveHandHelper()
	{
		iTween.Stop (handHelper);
		handHelper.SetActive (false);
	}

	void ClickBack()
	{
		SceneManager.LoadScene ( "Info" );
	}

	public void ShowButton()
	{
		button.GetComponentInChildren<TextTutorialButton> ().ShowButton ();
	}

	public void HideButton()
	{
		button.GetComponentInChildren<TextTutorialButton> ().HideButton ();
	}

	/// <summary>
	/// In version 0, presses 1 to 3 hide the button and start the next message, and press 1 also
	/// calls ShowFilledBoard; press 4 loads Game.
	/// </summary>
	public void ClickBT()
	{	
		if (GameSettings.tutorialVersion == 0)
		{
			clicks++;
			if (clicks == 1)
			{
				ShowFilledBoard ();
			}
			if (clicks <= 3)
			{
				HideButton ();
				NewMessage ();
			}
			else
			{
				SceneManager.LoadScene ("Game");
			}
		}
		else
		{
			SceneManager.LoadScene ("Game");
		}
	}

	void LoadGameWithDelay()
	{
		SceneManager.LoadScene ("Game");
	}

	public void NewMessage()
	{
		message.GetComponent<TypeWriter> ().StartType ();
	}

	void ShowFilledBoard()
	{
	}

	/// <summary>
	/// Returns TypeWriter's current message index, which is -1 until its first StartType.
	/// </summary>
	public int GetTypeIndex()
	{
		return message.GetComponent<TypeWriter> ().GetIndex ();
	}

	public void StopType()
	{
		message.GetComponent<TypeWriter> ().StopType ();
	}
}
