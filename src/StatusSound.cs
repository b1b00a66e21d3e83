using UnityEngine;

/// <summary>
/// Shows the off overlay while the matching sound group is muted.
/// </summary>
public class StatusSound : MonoBehaviour {

	public GameObject off;

	//when enable check or current value of audio boolean to
	//know if put button in off or on availiable
	void OnEnable()
	{
		// Refreshes on re-enable, because FixedUpdate does not run while the object is inactive.
		ChangeStatus();
	}
	// Use this for initialization
	void Start () 
	{
		ChangeStatus();
	}

	//check everu frame to see if needed a change in image
	void FixedUpdate()
	{
		ChangeStatus();
	}


	//supose this button is attached to sound button or music button object
	//check to see if its a sound or music asset
	//check in audio static class to see what value it has
	//then change interface with the current value of that value
	//that value means ON OR OFF
	void ChangeStatus()
	{
		//if is sound button
		if(gameObject.name =="IC_sfx")
		{
			//check if sounds value is on or off
			if(SoundsManager.Instance.IsMute)
			{
				//if off activate off sprite
				//before check if object is not already activate
				if(!off.activeSelf)
				{
					// The activeSelf checks avoid calling SetActive on every physics step.
					off.SetActive(true);
				}
			}
			//when value is on desactivate off sprite
			else if(off.activeSelf)//check it to prevet flicker
			{
				off.SetActive(false);

			}
		}
		else
		{
			//check if sounds value is on or off
			if(AudioManager.Instance.IsMute)
			{
				//if off activate off sprite
				//before check if object is not already activate
				if(!off.activeSelf)
				{
					off.SetActive(true);
				}
			}
			//when value is on desactivate off sprite
			else if(off.activeSelf)//check it to prevet flicker
			{
				off.SetActive(false);
				
			}
		}
	}
}
