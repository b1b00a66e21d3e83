/*
 * Runs the bomb meter: a list of meter objects, shown one at a time, each filled slice by slice
 * through its TunichSlicerHandler. Awake trims the list by scene, mode and tunichRules, and Start
 * restores the current meter and its slice count. AddSlice fills one slice per call until the last
 * slice calls ActiveBomb, which shows the bomb and later enables the collider. Clicking the bomb
 * disables touch and asks the game controller to choose a hexagon. UseBomb then explodes hexagons,
 * moves to the next meter and restores touch.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Tunich : MonoBehaviour {

	public List<GameObject> tunichButtons=new List<GameObject>();

	/// <summary>
	/// Index into tunichButtons of the meter on screen; ChangeTunich and RetriveTunichStatus keep
	/// it within the list.
	/// </summary>
	public int currentTunich;
	public int numbersOfActiveSlices;
	/// <summary>
	/// Enabled only while a filled bomb waits to be clicked; AddSlice, OnMouseDown and the slice
	/// handler all read this flag as the bomb-ready state.
	/// </summary>
	public Collider2D _collider;
	public GameObject gameController;

	public GameObject particleComplete;



	public GameObject bomb;
	public GameObject BG;
	public GameObject shadow;
	public GameObject hand;

	void Awake ()
	{
		// Trimming must happen here, before Start indexes into the list.
		SetInitialsTunich ();
		_collider.enabled = false;
	}

	void Start ()
	{
		RetriveTunichStatus ();
		tunichButtons [currentTunich].SetActive (true);
		tunichButtons [currentTunich].GetComponentInChildren<TunichSlicerHandler> ().ActiveStartSlices (numbersOfActiveSlices);

		BG.SetActive (true);
	}

	//---Make sure when come to game the tunich status is consitent with the score
	private void RetriveTunichStatus(){
		// The Tutorial scene never reads stored progress. With tunichRules it starts on the last
		// meter with five slices; otherwise it starts on the first meter, empty.
		if(SceneManager.GetActiveScene().name=="Tutorial"){
			if(GameSettings.tunichRules){
				currentTunich=tunichButtons.Count-1;
				numbersOfActiveSlices=5;
				PlayerPrefsX.SetBool("alreadyGetTunichRules",true);
			}else{
				currentTunich = 0;
				numbersOfActiveSlices = 0;
			}


			return;
		}

		// The first time tunichRules is on outside the tutorial, play starts on the last meter
		// with no slices, and a saved flag stops this from happening again.
		if(GameSettings.tunichRules && !PlayerPrefsX.GetBool("alreadyGetTunichRules",false)){
			currentTunich=tunichButtons.Count-1;
			numbersOfActiveSlices=0;
			PlayerPrefsX.SetBool("alreadyGetTunichRules",true);
			Save();

			return;
		}

		// A stored score of zero for this mode means a fresh game, so the meter state is reset and
		// saved. Otherwise the saved state resumes, and an index past the trimmed list is clamped
		// to its last entry.
		if (SecurePlayerPrefs.GetInt("score"+Constants.mode.ToString(), "!074"+Constants.mode.ToString()) 
		    == 0) {
			Debug.Log("Score is 0 SET INITIAL TUNICH state");
			currentTunich = 0;
			numbersOfActiveSlices = 0;
			Save ();
		} else {
			Debug.Log("Score is NOT 0 RESUME TUNICH state");
			currentTunich = PlayerPrefs.GetInt ("currentTunich"+Constants.mode.ToString (), 0);
			numbersOfActiveSlices = PlayerPrefs.GetInt ("numActiveSlices"+Constants.mode.ToString (), 0);
			if (currentTunich > tunichButtons.Count - 1) {
				currentTunich = tunichButtons.Count - 1;
				numbersOfActiveSlices = 0;
				Save();
			}

		}


	}

	/// <summary>
	/// Removes entries by reference while looping over a copy, so each index refers to the original
	/// order. For example, five meters in Game mode 0 lose indexes 3 and 4, leaving three. Mode 1
	/// drops indexes 0 and 1, while other modes and tunichRules keep only the last entry.
	/// </summary>
	private void SetInitialsTunich ()
	{
		List<GameObject> temporalList=new List<GameObject>(tunichButtons);
		if(SceneManager.GetActiveScene().name=="Game"){
			
			if(GameSettings.tunichRules){
				for(int i=0;i<temporalList.Count;i++){
					if(i<temporalList.Count-1)
						tunichButtons.Remove(temporalList[i]);
				}
				return;

			}

			if(Constants.mode==0){
				for(int i=0;i<temporalList.Count;i++){
					if(i>2){
						tunichButtons.Remove(temporalList[i]);
					}
				}
			}else if(Constants.mode==1){
				for(int i=0;i<temporalList.Count;i++){
					if(i<2){
						tunichButtons.Remove(temporalList[i]);
					}
				}
			}else{
				for(int i=0;i<temporalList.Count;i++){
					if(i<temporalList.Count-1){
						tunichButtons.Remove(temporalList[i]);
					}
				}
			}
		}else{
			if(GameSettings.tunichRules){
				for(int i=0;i<temporalList.Count;i++){
					if(i<temporalList.Count-1)
						tunichButtons.Remove(temporalList[i]);
				}
			}else{
				for(int i=0;i<temporalList.Count;i++){
					if(i>2){
						tunichButtons.Remove(temporalList[i]);
					}
				}
			}
		}

	}

	void Update ()
	{

	}
	

	/// <summary>
	/// The keys include the mode, so each mode keeps its own meter progress.
	/// </summary>
	private void Save ()
	{
		PlayerPrefs.SetInt ("currentTunich"+Constants.mode.ToString (), currentTunich);
		PlayerPrefs.SetInt ("numActiveSlices"+Constants.mode.ToString (), numbersOfActiveSlices);

	}

	private void Reset ()
	{
		_collider.enabled = false;

		foreach (GameObject g in tunichButtons) {
			g.GetComponentInChildren<TunichSlicerHandler> ().Reset ();
			g.SetActive (false);
		}

		currentTunich = 0;
		numbersOfActiveSlices = 0;
		tunichButtons [currentTunich].SetActive (true);
		particleComplete.SetActive (false);
		bomb.SetActive (false);
		shadow.SetActive (false);
	}

	/// <summary>
	/// Moves to the next meter, or stays on the last one once reached, and starts it with no
	/// slices.
	/// </summary>
	private void ChangeTunich ()
	{
		tunichButtons [currentTunich].GetComponentInChildren<TunichSlicerHandler> ().Reset ();
		tunichButtons [currentTunich].SetActive (false);
		if (currentTunich + 1 > tunichButtons.Count - 1) {
			currentTunich = tunichButtons.Count - 1;
		} else {
			currentTunich = currentTunich + 1;
		}
		numbersOfActiveSlices = 0;
		tunichButtons [currentTunich].GetComponentInChildren<TunichSlicerHandler> ().Reset ();
		tunichButtons [currentTunich].SetActive (true);
	}

	/// <summary>
	/// Ignores the call when the meter is full or a bomb is already waiting. The meter is full at
	/// six slices, or at three in mode 0 without tunichRules. The index passed on is the slice
	/// count before this increment.
	/// </summary>
	public void AddSlice ()
	{
		if(GameSettings.tunichRules){
			if (numbersOfActiveSlices == 6) {
				
				return;
			}
			if (_collider.enabled == true)
			{				
				return;			
			}
			
			
			numbersOfActiveSlices++;
			tunichButtons [currentTunich].GetComponentInChildren<TunichSlicerHandler> ().AddSlice (numbersOfActiveSlices - 1);
			return;

		}

		if (Constants.mode == 0 && numbersOfActiveSlices == 3) {
			
			return;
		}
		
		

		if (numbersOfActiveSlices == 6) {
			
			return;
		}
		if (_collider.enabled == true)
		{			
			return;			
		}
		
		
		numbersOfActiveSlices++;
		tunichButtons [currentTunich].GetComponentInChildren<TunichSlicerHandler> ().AddSlice (numbersOfActiveSlices - 1);
	}


	public void ActiveBomb(){
		// Invoke finds methods by name, so renaming AppearButtonAnim, HideCompleteParticle,
		// ActiveCollider or ActiveTouch silently breaks these delayed calls.
		Invoke ("AppearButtonAnim", 0.3f);
		// Filling the last meter in the Game scene also asks the game controller to add a color.
		if (SceneManager.GetActiveScene().name=="Game" && currentTunich == tunichButtons.Count - 1) {
			//--Increase Numbers of Colors
			gameController.SendMessage ("IncreseNumColors");			
		}
	}

	public void ActiveBombAtStart(){
		particleComplete.SetActive(false);
		bomb.GetComponent<Animator>().enabled=true;
		bomb.SetActive(true);
		shadow.SetActive(true);
		_collider.enabled = true;
	}

	
	public void AppearButtonAnim(){
		if(SceneManager.GetActiveScene().name=="Tutorial"){
			Tutorialhandler.instance.NewMessage();
		}

		SocialManager.Instance.RecordAchievement_HexaBomob (currentTunich);
		
		particleComplete.SetActive(true);
		if (!bomb.GetComponent<Animator>().enabled) {
			bomb.GetComponent<Animator>().enabled=true;

		}

		SoundsManager.Instance.PLAY_sound(SoundsManager.Instance.sfx_tunich_completed,SoundsManager.Instance.adTunich);
		bomb.SetActive(true);
		
		shadow.SetActive(true);
		
		Invoke("HideCompleteParticle",0.3f);
	}
	

	/// <summary>
	/// Outside the tutorial, the collider is enabled 0.3 s after the bomb appears, so the bomb
	/// can't be clicked during the completion effect.
	/// </summary>
	private void HideCompleteParticle(){
		particleComplete.SetActive(false);
		if(SceneManager.GetActiveScene().name=="Tutorial"){
			GameObject.Find("PiecesContainer").GetComponent<PiecesController>().DeactivePieces();
			if(GameSettings.tutorialVersion==0){
				Tutorialhandler.instance.ShowButton();
			}else{
				Invoke ("ActiveCollider", 0.5f);
			}
			
		}else{
			_collider.enabled = true;
		}
		
	}



	public void ActiveCollider(){
		
		_collider.enabled = true;
		if(SceneManager.GetActiveScene().name=="Tutorial"){
			bomb.GetComponent<Animator>().SetTrigger("pulse");
			hand.SetActive(true);
		}
	}

	/// <summary>
	/// Takes one of three paths. If the board is already clear, the bomb stays ready and touch
	/// returns. With fastExplosion off, every hexagon not clear gets an explode selector and touch
	/// returns after 2 s. Otherwise the hexagons picked by the game controller explode at once. The
	/// last two paths use up the bomb and advance the meter.
	/// </summary>
	public void UseBomb ()
	{
		if (gameController.GetComponent<GameController> ().IsBoardClear ()) {
			_collider.enabled = true;
			bomb.SetActive (true);
			shadow.SetActive (true);
			ActiveTouch ();

		} else if (GameSettings.fastExplosion==false) {
			foreach (GameObject h in gameController.GetComponent<GameController> ()._hexagons) {
				if (!h.GetComponent<Hexagon> ().isHexagonClear()) {
					h.GetComponent<Hexagon> ().ActiveSelectorExplode ();
				}

				
			}
			SoundsManager.Instance.PLAY_sound(SoundsManager.Instance.sfx_tool_finder_loop,SoundsManager.Instance.adHexagons);
			_collider.enabled = false;
			bomb.SetActive (false);
			shadow.SetActive (false);
			ChangeTunich ();
			Invoke ("ActiveTouch", 2f);
		} else {
			foreach (GameObject h in gameController.GetComponent<GameController> ().GetHexagonsToExplode ()) {				
				h.GetComponent<Hexagon> ().ExplodeAfterTunich ();
			}
			_collider.enabled = false;
			bomb.SetActive (false);
			shadow.SetActive (false);
			ChangeTunich ();
			if(SceneManager.GetActiveScene().name=="Tutorial" && GameSettings.tutorialVersion==1){
				Tutorialhandler.instance.NewMessage();
			}
			ActiveTouch ();
			gameController.GetComponent<GameController>().MadeShakePieceIfSomethingNotPlaceble();
		}
	}
	

	public void ActiveHand(bool isToActive){
		if(!GameSettings.finishWithTunich){
			if(hand.activeSelf!=isToActive){
				hand.SetActive(isToActive);
			}			
		}
	}
	
	/// <summary>
	/// Disabling the collider before anything else stops a second click from firing while a hexagon
	/// is being chosen.
	/// </summary>
	void OnMouseDown(){		
		if(_collider.enabled==false){
			return;
		}

		ActiveHand(false);
		
		_collider.enabled = false;
		DeactiveTouch ();		
		gameController.SendMessage ("ChooseHexagonToExplode");

		GetComponent<Animator>().SetTrigger("pressed");
	}

	private void DeactiveTouch ()
	{
		gameController.GetComponent<GameController> ().canTouch = false;
	}
	
	/// <summary>
	/// In the tutorial, touch is not re-enabled here.
	/// </summary>
	private void ActiveTouch ()
	{
		if(SceneManager.GetActiveScene().name=="Tutorial"){
			if(GameSettings.tutorialVersion==0){
				Tutorialhandler.instance.StopType();
				Tutorialhandler.instance.ShowButton();
				OBMENO_Analytics.Instance.DesignEvent_Tutorial(3,1,"finsh");
			}
			
			
			
		}else{
			gameController.GetComponent<GameController> ().canTouch = true;
		}
		
	}


	/// <summary>
	/// True while a bomb is ready to click.
	/// </summary>
	public bool isActive(){
		return _collider.enabled;
	}

}
