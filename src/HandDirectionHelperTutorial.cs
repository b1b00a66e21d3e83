/*
 * Loops a tutorial hand hint: half a second after enabling, it tweens toward destination's x and y
 * over one second, snaps back to its enabled position, waits half a second and repeats.
 */
using UnityEngine;

public class HandDirectionHelperTutorial : MonoBehaviour {


	public Vector3 destination;
	public Vector3 startPos;
	public GameObject pieceObject;

	public void MoveObject (){
	}

	void OnDisable(){
		iTween.Stop (gameObject);
	}

	void OnEnable(){
		// Captured on every enable, so each loop returns to wherever the object sat when it was
		// last enabled.
		startPos = transform.position;
		Invoke ("Animation", 0.5f);
	}

	void Animation ()
	{
		iTween.MoveTo (gameObject, iTween.Hash ("x", destination.x, "y", destination.y, "time", 1f, "oncomplete", "CompleteAnim"));
	}

	void CompleteAnim(){
		transform.position = startPos;
		iTween.Stop (gameObject);
		Invoke ("Animation", 0.5f);
	}

	void DeactivePiece(){
		pieceObject.SetActive (false);
	}

	void ActivePiece(){
		pieceObject.SetActive (true);
	}
}
