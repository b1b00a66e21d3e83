/*
 * A hexagon board cell with six slots, 0 to 5, tracking which are filled and each slot's colour
 * index. AddSlice fills a slot and updates the game controller's free slots. StartAnimation then
 * scores: +1 per slice, +10 for a full single-colour hexagon, +5 for a full mixed one, then frees
 * all slots and explodes. Saving and loading go through SaveData events that copy state into and
 * out of a HexagonData.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Linq;

using GooglePlayGames;
using GooglePlayGames.BasicApi;

/// <summary>
/// Serializable snapshot of one hexagon used by saving and loading.
/// </summary>
[Serializable]
public class HexagonData 
{
	public string name;
	public Vector3 position;
	public List<int> elementsFilled;
	public List<int> elementsFilledColors;
}

[Serializable]
public class HexagonContainer
{
	public List<HexagonData> hexagons = new List<HexagonData>();
}



public class Hexagon : MonoBehaviour {

	public string name;                                                                                    //ID
	GameObject gameController;
	public HexagonData data = new HexagonData();
	/// <summary>
	/// Filled slot indices in placement order; the count reaching six marks the hexagon complete.
	/// </summary>
	public List<int> elementsFilled = new List<int>();             				                        // => must be empty at start of the game                   			

	/// <summary>
	/// Colour index per slot, addressed by slot number, so it needs entries 0 to 5; 100 marks an
	/// empty slot.
	/// </summary>
	public List<int> elementsFilledColor = new List<int>();

	public GameObject PointCompleteHexagon;
	public GameObject selector;
	public GameObject slectorExplode;
	public GameObject slotHighlight;

	private void Awake()
	{
		// The object's name is kept equal to the name field here and in FixedUpdate.
		gameObject.name = name;
		gameController = GameObject.Find("GameController");
		DeactiveSlot ();
	}

	void Start () {
		GetComponent<SpriteRenderer>().sprite = ImageLoader.instance.hexagonHolder[Constants.theme];
		SelectorNeutral ();
	}
		

	void DeactiveSlot(){
		slotHighlight.SetActive (false);
	}

	void ActiveSlot(int pos){
		Vector3 dir = Vector3.zero;
		// Each slot is 60 degrees from the next: pos 0 gives -120, 3 gives -300, 4 gives 0, and 5
		// or any other value gives -60.
		switch (pos) {
		case 0:
			dir = new Vector3 (0, 0, -120);
			break;
		case 1:
			dir = new Vector3 (0, 0, -180);
			break;
		case 2:
			dir = new Vector3 (0, 0, -240);
			break;
		case 3:
			dir = new Vector3 (0, 0, -300);
			break;
		case 4:
			dir = new Vector3 (0, 0, 0);
			break;
		default:
			dir = new Vector3 (0, 0, -60);
			break;
		}
		slotHighlight.transform.localRotation = Quaternion.Euler (dir);
		slotHighlight.SetActive (true);
	}

	void FixedUpdate () {
		if (gameObject.name != name) {
			gameObject.name = name;
		}
	}

	/// <summary>
	/// Returns the free slots. For example, with slots 1 and 4 filled, it returns 0, 2, 3, 5.
	/// </summary>
	public List<int> GetPlaceblesOrientations()
	{
		List<int> orientations = new List<int>{0,1,2,3,4,5};        //if hexagon is empty then all orientations are available
		if(elementsFilled.Count == 0)   
		{
			Debug.Log("SEARCHING FREE POSITION IN HEXAGON "+gameObject.name+": is empty all position are availables");
			return orientations;
		}
		if(elementsFilled.Count == 6)
		{
			Debug.Log("SEARCHING FREE POSITION IN HEXAGONS: this should not happens: Hexagon is Fully fitted and we ask if there is a free position");
			// A full hexagon is cleared here, so all six slots are reported free.
			for (int i = 0; i < 6; i++) {
				RemoveSlice(i);
			}
			return orientations;
		}	

		for(int i=0;i<6;i++)
		{
			if (elementsFilled.Contains (i))
			{
				orientations.Remove(i);
			}
		}
		Debug.Log ("SEARCHING FREE POSITION IN HEXAGON " + gameObject.name + ": found total of " + orientations.Count + " free positions");
		return orientations;

	}

	/// <summary>
	/// Precondition: the slot should be free (see CanRecivePiece). This method doesn't check, and a
	/// repeated index would be listed twice.
	/// </summary>
	public void AddSlice(int index, int colorIndex)
	{	
		SoundsManager.Instance.PLAY_sound (SoundsManager.Instance.sfx_piece_dropped, SoundsManager.Instance.adHexagons);
		Debug.Log("ROT INDEX = "+index);
		Debug.Log("COLOR INDEX = "+colorIndex);
		elementsFilled.Add(index);
		elementsFilledColor [index] = colorIndex;

		if(gameController.GetComponent<GameController>().freeSlots.Contains(index)){
			gameController.GetComponent<GameController>().freeSlots.Remove(index);
		}

		GetComponentInChildren<SlicesController> ().ActiveSlice (index, ImageLoader.instance.spriteSlice [colorIndex]);
		GetComponentInChildren<SlicesController> ().ActiveParticlesPlacedSlice (index, colorIndex);
		// Runs after the Add so the count includes this slice; the sixth slice takes the
		// completion branch.
		StartAnimation(index);                    
		SelectorNeutral ();

		//this is only for tutorial
			if(SceneManager.GetActiveScene().name == "Tutorial"){
				Tutorialhandler.instance.DeactiveHandHelper();
			}
	}
	public void RemoveSlice(int index)
	{
		elementsFilled.Remove(index);
		elementsFilledColor [index] = 100;
		GetComponentInChildren<SlicesController> ().DeativeSlice (index);
	}
	public void Reset()
	{
		for(int i=0; i < 6; i++)
		{
			RemoveSlice(i);
		}
		SelectorNeutral ();
		DeactiveSlot ();
	}
	private bool areAllPiecesTheSameColor()
	{
		// Needs all six slots, then compares each colour with slot 0's.
		if (elementsFilled.Count < 6)
		{
			Debug.Log("Hexagon is not complete so not all hexagon slices have same color...element filled count == "+ elementsFilled.Count);
			return false;
		}
		int colorToCompare = elementsFilledColor [0];
		for(int i = 0; i < 6; i++)
		{
			if(colorToCompare != elementsFilledColor [i])
			{
				Debug.Log ("found a element differnt in index : " + i);
				return false;
			}	
		}
		Debug.Log ("Hexagon have same color");
		return true;
	}

	public bool isHexagonClear(){
		if(elementsFilled.Count == 0)
			return true;
		return false;
	}
	/// <summary>
	/// Compares only filled slots against the first-placed slot's colour; an empty hexagon gives
	/// false.
	/// </summary>
	public bool isElementsFilledSameColor()
	{
		if (elementsFilled.Count == 0)
			return false;
		int colorToCompare;
		colorToCompare = elementsFilledColor [elementsFilled[0]];
		foreach (int element in elementsFilled)
		{
			if (elementsFilledColor [element] != colorToCompare) 
			{
				return false;
			}
		}
		return true;
	}

	public bool CanRecivePiece(GameObject piece)
	{
		// A piece fits only if the slot matching its rotationIndex is empty.
		if (elementsFilled.Contains (piece.GetComponent<Piece>().rotationIndex)) 
		{
			return false;
		}
		return true;
	}

	void StartAnimation(int _idx)                              //on called added
	{
		// Scores and score effects run only in the "Game" scene; the point animation plays in any
		// scene.
		if (elementsFilled.Count < 6)
		{
			if(SceneManager.GetActiveScene().name == "Game"){
				gameController.GetComponent<GameController>().score.SendMessage ("AddScore", 1);
				gameController.GetComponent<GameController>().PulseScore();
			}
			GetComponentInChildren<SlicesController> ().AddPointAnim(_idx);
		}
		else
		{
			if (areAllPiecesTheSameColor ()) 
			{
				if(SceneManager.GetActiveScene().name == "Game"){
					gameController.GetComponent<GameController>().PulseScore();
					gameController.GetComponent<GameController>().score.SendMessage ("AddScore", 10);
					CounterCompletedHexagons.instance.SendMessage("AddCount", true);
				}
				// Runs in every scene: the tunich gains a slice for a full single-colour hexagon.
				gameController.GetComponent<GameController>().tunich.GetComponent<Tunich> ().AddSlice ();
				PointCompleteHexagon.GetComponent<SinglePointAnimationHandler> ().StartPointAnim ();
			} 
			else
			{
				if(SceneManager.GetActiveScene().name =="Game"){
					gameController.GetComponent<GameController>().score.SendMessage ("AddScore", 5);
					gameController.GetComponent<GameController>().PulseScore();
					CounterCompletedHexagons.instance.SendMessage("AddCount", false);
				}else if(Tutorialhandler.instance.clicks == 2){
					GameObject.Find("PiecesContainer").GetComponent<PiecesController> ().DeactivePieces ();
					Tutorialhandler.instance.NewMessage();
				}
				GetComponentInChildren<SlicesController> ().AddPointAnimComplete(_idx);
			}

			//para el explode est lo dejo en hexagons para que sea uan cosa corta y fuera del controller
			//pero el comtrol general como el del tunich si lo dejo en el controller
			for(int i = 0; i < elementsFilledColor.Count; i++){
				gameController.GetComponent<GameController>().freeSlots.Add(i);
			}
			Explode ();
		}
	}

	public void ActiveSelectorExplode(){
		slectorExplode.SetActive(true);
	}

	public void ResetHexagonData()
	{
		elementsFilled.Clear();
		for (int i = 0; i < elementsFilledColor.Count; i++) {
			elementsFilledColor [i] = 100;
		}
	}

	public void Explode()
	{
		// The second sound plays only for a full single-colour hexagon; anything else gets the
		// first.
		if (areAllPiecesTheSameColor () && elementsFilled.Count == 6) {
			SoundsManager.Instance.PLAY_sound (SoundsManager.Instance.sfx_hexagon_2, SoundsManager.Instance.adHexagons);
		} else {
			SoundsManager.Instance.PLAY_sound (SoundsManager.Instance.sfx_hexagon_1, SoundsManager.Instance.adHexagons);
		}

		GetComponentInChildren<SlicesController> ().MadeExplosion ();
	}

	/// <summary>
	/// Scores one point per filled slot, so four filled slots send AddScore 4. Each filled slot
	/// goes back to freeSlots, but elementsFilled itself is not cleared here.
	/// </summary>
	public void ExplodeAfterTunich(){
		SoundsManager.Instance.PLAY_sound (SoundsManager.Instance.sfx_hexagon_1, SoundsManager.Instance.adHexagons);
		int pointForHex = 0;
		foreach (int myElement in elementsFilled) {
			pointForHex++;
			gameController.GetComponent<GameController>().freeSlots.Add(myElement);
			if(SceneManager.GetActiveScene().name =="Game"){
				GetComponentInChildren<SlicesController> ().AddPointAnim(myElement); 							
			}
		}
		// When fast explosion is off, the shake check waits half a second.
		if (!GameSettings.fastExplosion) {
			Invoke("ShakeAferTunichIfNoPositionFound", 0.5f);
		}
		if(SceneManager.GetActiveScene().name =="Game"){
			gameController.GetComponent<GameController>().score.SendMessage ("AddScore", pointForHex);
		}
		GetComponentInChildren<SlicesController> ().MadeExplosion ();
		gameController.GetComponent<GameController>().PulseScore();

	}

	void ShakeAferTunichIfNoPositionFound()
	{
		gameController.GetComponent<GameController>().MadeShakePieceIfSomethingNotPlaceble();
	}
		

	void ResetRotationAferExplode()
	{
		gameObject.transform.rotation = Quaternion.Euler(0, 0, 0);
	}

	public void SelectorNeutral()
	{
		selector.GetComponent<SpriteRenderer>().color = ImageLoader.instance.hexaSelection[0];
		DeactiveSlot ();
	}
	public void SelectorOK(int indexColor, int pos)
	{
		selector.GetComponent<SpriteRenderer>().color = ImageLoader.instance.particleColor[indexColor];
		ActiveSlot (pos);
	}
	public void SelectorWrong()
	{
		DeactiveSlot ();
		selector.GetComponent<SpriteRenderer>().color = Constants.gpHexaSelectionWrong[Constants.theme];
	}
	/// <summary>
	/// Assigns the lists by reference, so data shares them and later slot changes show up in data.
	/// </summary>
	public void StoreData () 
	{
		data.name = name;
		data.position = transform.position;
		data.elementsFilled = elementsFilled;
		data.elementsFilledColors = elementsFilledColor;
	}
	/// <summary>
	/// Adopts the loaded lists themselves, so the component and data keep sharing them.
	/// </summary>
	public void LoadData()
	{
		name = data.name;
		transform.position = data.position;
		elementsFilled = data.elementsFilled;
		elementsFilledColor = data.elementsFilledColors;
	}
	public void ApplyData()
	{
		SaveData.AddHexagonData (data);
	}
	/// <summary>
	/// OnBeforeSave handlers run in the order added, so StoreData fills data before ApplyData
	/// submits it.
	/// </summary>
	void OnEnable()
	{
		SaveData.OnLoaded += LoadData;
		SaveData.OnBeforeSave += StoreData;
		SaveData.OnBeforeSave += ApplyData;
	}
	/// <summary>
	/// Unsubscribing keeps a disabled hexagon out of saving and loading.
	/// </summary>
	void OnDisable()
	{
		SaveData.OnLoaded -= LoadData;
		SaveData.OnBeforeSave -= StoreData;
		SaveData.OnBeforeSave -= ApplyData;
	}
}
