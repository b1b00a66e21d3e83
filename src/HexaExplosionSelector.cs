/*
 * Controls a selector sprite over one hexagon during an explosion; its private methods have no
 * callers here and are reached by name. StopFirstAnim picks the "fixed" or "finalize" animator
 * trigger, and Disable clears the sprite and hides the object.
 */
using UnityEngine;

public class HexaExplosionSelector : MonoBehaviour {


	public GameObject gameController;
	public GameObject tunich;
	public GameObject hexagon;
	public Sprite sr;

	void OnEnable () {
		// Looked up by name only when not set in the inspector.
		if(tunich  == null)
			tunich = GameObject.Find("Tunich");
		if(gameController == null)
			gameController = GameObject.Find("GameController");		
	}

	void FixedColor(){
		Invoke("Disable", 0.3f);
	}

	void SetSprite(){
		this.GetComponent<SpriteRenderer>().sprite = sr;
	}

	void Explode(){
		Disable();
		hexagon.SendMessage("ExplodeAfterTunich");
	}

	void Disable(){
		this.GetComponent<SpriteRenderer>().sprite = null;
		gameObject.SetActive(false);
	}

	void StopFirstAnim(){
		// "fixed" only when the game controller's explode list holds this hexagon.
		if(gameController.GetComponent<GameController>().GetHexagonsToExplode().Contains(hexagon)){
			GetComponent<Animator>().SetTrigger("fixed");
		}else{
			GetComponent<Animator>().SetTrigger("finalize");
		}
	}
}
