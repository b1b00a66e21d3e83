/*
 * Controls the slice objects of one meter. It shows a saved number of slices at once, plays the
 * appear animation for each added slice, and tells the parent Tunich when the last slice fills.
 * Reset hides every slice by scaling it to zero.
 */
using System.Collections.Generic;
using UnityEngine;

public class TunichSlicerHandler : MonoBehaviour {

	public List<GameObject> slices;

	/// <summary>
	/// Counts active slices from the start of the list, stopping at the first inactive one.
	/// </summary>
	public int GetActiveSlices ()
	{
		int activeSlices = 0;
		for (int i = 0; i < slices.Count; i++) {
			if (slices [i].activeSelf == true) {
				activeSlices++;
			} else {
				return activeSlices;
			}

		}
		return activeSlices;
	}

	/// <summary>
	/// A count above the mode's limit is reset to zero here and in the parent. The limit is three
	/// in mode 0 without tunichRules, otherwise six. A count larger than the slice list is clamped
	/// to its length. Slices are shown by disabling their animator and setting scale to one. A full
	/// meter activates the bomb unless one is already waiting.
	/// </summary>
	public void ActiveStartSlices (int numOfSlicesActive)
	{
		if(Constants.mode==0){
			if(GameSettings.tunichRules){
				if(numOfSlicesActive>6){
					Debug.Log("Something wrong...force to 3");
					numOfSlicesActive=0;
					GetComponentInParent<Tunich>().numbersOfActiveSlices=0;
				}

			}else{
				if (numOfSlicesActive > 3) {

					Debug.Log ("Something wrong...force to 3");
					numOfSlicesActive = 0;
					GetComponentInParent<Tunich>().numbersOfActiveSlices = 0;
				}
			}


		}else{
			if (numOfSlicesActive>6) {
				
				numOfSlicesActive=0;
				GetComponentInParent<Tunich>().numbersOfActiveSlices=0;
			}
		}

		if (numOfSlicesActive > slices.Count) { //Make sure that not activate non exitent slices
			numOfSlicesActive=slices.Count;
			GetComponentInParent<Tunich>().numbersOfActiveSlices=numOfSlicesActive;
		}
		for (int i = 0; i < numOfSlicesActive; i++) {
			slices [i].GetComponent<Animator> ().enabled = false;
			slices [i].transform.localScale = Vector3.one;
			
		}
		
		if(numOfSlicesActive==slices.Count && GetComponentInParent<Tunich>()._collider.enabled==false){
			GetComponentInParent<Tunich>().ActiveBombAtStart();
		}
	}

	public void Reset(){
		foreach (GameObject g in slices) {
			g.GetComponent<Animator> ().enabled = false;
			g.transform.localScale = Vector3.zero;
			g.GetComponent<Animator> ().enabled = true;
		}
	}

	/// <summary>
	/// Refuses while a bomb is waiting, and index must be within slices. Filling the last index
	/// hands control to Tunich.ActiveBomb.
	/// </summary>
	public void AddSlice (int index)
	{
		if(GetComponentInParent<Tunich>()._collider.enabled==true){
			Debug.Log("Tunich is already Active ");
			return;
		}
		if (!slices [index].GetComponent<Animator> ().enabled) {
			slices [index].GetComponent<Animator> ().enabled = true;
		}
		
		slices [index].GetComponent<Animator> ().SetTrigger ("appeareSlice");
		
		if(index==slices.Count-1){
			GetComponentInParent<Tunich>().ActiveBomb();
		}
	}

	// Use this for initialization
	void Start ()
	{


	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
