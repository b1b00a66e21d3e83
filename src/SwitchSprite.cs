using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// Shows sprites[Constants.theme], so the list needs an entry for every theme index in use.
/// </summary>
public class SwitchSprite : MonoBehaviour {

	public bool isSpriteRenderer;

	//a list of sprites to user to switxh dinamicly
	public List<Sprite> sprites;

	private SpriteRenderer sr;
	private Image im;

	// Use this for initialization
	void Awake () 
	{

	}

	void Start()
	{
	//get component accordingly
		//looking for sprite renderer
		if(GetComponent<SpriteRenderer>())
		{
			isSpriteRenderer = true;
		}
		//when null looking for image
		else
		{
			isSpriteRenderer = false;
		}

		if(isSpriteRenderer)
		{
			sr = GetComponent<SpriteRenderer> ();
			
			sr.sprite = sprites [Constants.theme];
		}
		else
		{
			im = GetComponent<Image>();
			im.sprite = sprites [Constants.theme];
		}
	}

	void OnEnable()
	{
		//check component accordingly
		//looking for sprite renderer
		if(GetComponent<SpriteRenderer>())
		{
			// OnEnable runs before Start and again on each re-enable, so a theme changed while the
			// object was hidden is applied when it reappears.
			isSpriteRenderer = true;
		}
		//when null looking for image
		else
		{
			isSpriteRenderer = false;
		}



		if(isSpriteRenderer)
		{
			sr = GetComponent<SpriteRenderer> ();
			
			sr.sprite = sprites [Constants.theme];
		}
		else
		{
			im = GetComponent<Image>();
			im.sprite = sprites [Constants.theme];
		}
	}

	void Update()
	{
		//switch sprite everytime theme value change
		if(isSpriteRenderer)
		{
			// Polled every frame, so a theme change takes effect without notifying this component.
			if(sr.sprite!=sprites[Constants.theme])
			{
				sr.sprite = sprites[Constants.theme];
			}
		}
		else
		{
			if(im.sprite!=sprites[Constants.theme])
			{
				im.sprite = sprites[Constants.theme];
			}
		}
	}
}
