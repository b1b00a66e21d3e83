/*
 * Shows a tutorial button with a caption picked from a list of localized strings, then plays the
 * container animator's appear or disappear trigger.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using I2.Loc;

public class TextTutorialButton : MonoBehaviour {

	public List<LocalizedString> texts;
	public GameObject buttonContainer;
	private Text text;
	private int index=-1;
	// Use this for initialization
	void Awake () {
		text=GetComponent<Text>();
		
	}
	
	
	public void ShowButton(){
		// In tutorial version 0 the caption follows the tutorial click count. Zero clicks uses
		// texts[0], one or two clicks use texts[1], and three or more use texts[2], so the list
		// needs at least three entries. Other versions always use the last entry.
		if(GameSettings.tutorialVersion==0){
			if(Tutorialhandler.instance.clicks==0){
				index=0;
			}else if(Tutorialhandler.instance.clicks<3){
				index=1;
			}else{
				index=2;
			}	
			text.text=texts[index];
		}else{
			
			index=texts.Count-1;
			text.gameObject.transform.localScale=Vector3.one;
			text.text=texts[index];
		}
		
		text.gameObject.transform.localScale=Vector3.one;
		buttonContainer.GetComponent<Animator>().SetTrigger("appear");
	}


	public void HideButton(){
		buttonContainer.GetComponent<Animator>().SetTrigger("disappear");
	}

	
}
