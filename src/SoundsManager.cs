using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Persistent singleton that owns five AudioSources, one per sound group, each with its own volume.
/// </summary>
public class SoundsManager : MonoBehaviour {

	//singleton for this class
	public static SoundsManager Instance;

	public bool _isMute;

	public bool IsMute
	{
		get{ return _isMute;}
		// The setter only stores the value and touches no AudioSource. Use ChangeSoundsStatus to
		// actually mute. Writing _isMute directly bypasses both.
		set{_isMute = value;}
	}


	public AudioClip sfx_button,type1,type2,type3,type4,type5,type6,sfx_levelup,sfx_tool_finder_loop,
	sfx_bestScore,sfx_dialog,sfx_diamonds_added,sfx_diamonds_removed,sfx_hexagon_1,sfx_hexagon_2,
	sfx_piece_discarded, sfx_piece_dropped ,sfx_piece_misplaced,sfx_piece_movinIn,
	sfx_rolling_logo,sfx_tunich_completed,sfx_tunich_piece,sfx_tunich_pressed,sfx_toggle,sfx_tunich_pulse,sfx_reload;

	public AudioSource adButtons,adType,adHexagons,adTunich,adGeneric;

	public GameObject soundsButtonsGO,soundsTypeGO,soundsHexaGO,soundTunichGO,soundsGenericGO;

	public List<GameObject> soundsObjects;

	public List<AudioSource> audiosources;

	void Awake ()
	{
		//make singleton if exist one exi calss and destroy scene object
		if(Instance!=null && Instance!=this)
		{
			Destroy (gameObject);
			return;
		}
		//assign this instace and insert do not destroy method
		Instance = this;
		DontDestroyOnLoad (gameObject);

		InitializeGameObjects();
	}
	
	void InitializeGameObjects()
	{
		//initialize game objects to each type of sound
		soundsButtonsGO = new GameObject ();
		soundsTypeGO = new GameObject ();
		soundsHexaGO = new GameObject ();
		soundTunichGO = new GameObject ();
		soundsGenericGO = new GameObject ();
		//adding name to it
		soundsButtonsGO.name = "soundButtonsGO";
		soundsTypeGO.name = "soundsTypeGO";
		soundsHexaGO.name = "soundsHexaGO";
		soundTunichGO.name = "soundTunichGO";
		soundsGenericGO.name = "soundsGenericGO";
		//add it to hierachy like children of this class that is singleton
		soundsButtonsGO.transform.parent =gameObject.transform;
		soundsTypeGO.transform.parent =gameObject.transform;
		soundsHexaGO.transform.parent =gameObject.transform;
		soundTunichGO.transform.parent =gameObject.transform;
		soundsGenericGO.transform.parent =gameObject.transform;

		//add it to a list to easy access it
		soundsObjects = new List<GameObject>();
		// audiosources is built in this same order, and loops over it treat all groups alike.
		soundsObjects.Add(soundsButtonsGO);
		soundsObjects.Add(soundsTypeGO);
		soundsObjects.Add(soundsHexaGO);
		soundsObjects.Add(soundTunichGO);
		soundsObjects.Add(soundsGenericGO);
	
		SetAudioSources();
	}

	void SetAudioSources()
	{
		//for each game object add audio source
		foreach(GameObject g in soundsObjects)
		{
			//add auio source component to them
			g.AddComponent<AudioSource>();
		}

		//get the audiosource from each audio created before
		//asign it
		adButtons = soundsButtonsGO.GetComponent<AudioSource>();
		adType = soundsTypeGO.GetComponent<AudioSource>();
		adHexagons = soundsHexaGO.GetComponent<AudioSource>();
		adTunich = soundTunichGO.GetComponent<AudioSource>();
		adGeneric = soundsGenericGO.GetComponent<AudioSource>();

		//add it to a list to accesse it easy
		audiosources = new List<AudioSource>();
		audiosources.Add(adButtons);
		audiosources.Add(adType);
		audiosources.Add(adHexagons);
		audiosources.Add(adTunich);
		audiosources.Add(adGeneric);

		//get reference if need mute or unmute
		bool _mute = PlayerPrefsX.GetBool("isMute",false);

		//muting each audio source
		foreach(AudioSource adc in audiosources)
		{
			adc.playOnAwake = false;
			adc.mute = _mute;
		}

		//assign different volume each one so you cn control it in code
		adButtons.volume = 0.5f;
		adType.volume = 0.1f;
		adHexagons.volume = 0.6f;
		adTunich.volume = 0.3f;
		adGeneric.volume = 0.5f;

		//assign the mute value to the property
		IsMute = _mute;
	}

	// Use this for initialization
	void Start () 
	{
		//get all music and sounds assign to this class variables
		//to prevent crashing when game is started

		sfx_button = Resources.Load<AudioClip>("Sounds/sfx_button");
		sfx_levelup = Resources.Load<AudioClip>("Sounds/sfx_levelup");
		sfx_tool_finder_loop = Resources.Load<AudioClip>("Sounds/sfx_tool_finder_loop");

		type1= Resources.Load<AudioClip>("Sounds/type1");
		type2= Resources.Load<AudioClip>("Sounds/type2");
		type3= Resources.Load<AudioClip>("Sounds/type3");
		type4= Resources.Load<AudioClip>("Sounds/type4");
		type5= Resources.Load<AudioClip>("Sounds/type5");
		type6= Resources.Load<AudioClip>("Sounds/type6");

		sfx_bestScore = Resources.Load<AudioClip>("Sounds/sfx_bestScore");
		sfx_dialog = Resources.Load<AudioClip>("Sounds/sfx_dialog");
		sfx_diamonds_added= Resources.Load<AudioClip>("Sounds/sfx_diamonds_added");
		sfx_diamonds_removed= Resources.Load<AudioClip>("Sounds/sfx_diamonds_removed");

		sfx_hexagon_1 = Resources.Load<AudioClip>("Sounds/sfx_hexagon_1");
		sfx_hexagon_2 = Resources.Load<AudioClip>("Sounds/sfx_hexagon_2");
		
		sfx_piece_discarded = Resources.Load<AudioClip>("Sounds/sfx_piece_discarded");
		sfx_piece_dropped = Resources.Load<AudioClip>("Sounds/sfx_piece_dropped");
		sfx_piece_misplaced = Resources.Load<AudioClip>("Sounds/sfx_piece_misplaced");
		sfx_piece_movinIn = Resources.Load<AudioClip>("Sounds/sfx_piece_movinIn");
		
		sfx_rolling_logo = Resources.Load<AudioClip>("Sounds/sfx_rolling_logo");
		sfx_toggle = Resources.Load<AudioClip>("Sounds/sfx_toggle");


		sfx_tunich_completed = Resources.Load<AudioClip>("Sounds/sfx_tunich_completed");
		sfx_tunich_piece = Resources.Load<AudioClip>("Sounds/sfx_tunich_piece");
		sfx_tunich_pressed= Resources.Load<AudioClip>("Sounds/sfx_tunich_pressed");

		type1= Resources.Load<AudioClip>("Sounds/type1");
		type2= Resources.Load<AudioClip>("Sounds/type2");
		type3= Resources.Load<AudioClip>("Sounds/type3");
		type4= Resources.Load<AudioClip>("Sounds/type4");
		type5= Resources.Load<AudioClip>("Sounds/type5");
		type6= Resources.Load<AudioClip>("Sounds/type6");

		sfx_tunich_pulse = Resources.Load<AudioClip>("Sounds/sfx_tunich_pulse");

		//also added to them
		sfx_reload = Resources.Load<AudioClip>("Sounds/sfx_reload");


	}







	public void Initialize()
	{

	}

	//call this method when player click sound button
	//this function it should stop all sounds
	//change button status
	//register it on player prefs
	public void ChangeSoundsStatus()
	{
		//change value that play music
		IsMute = !IsMute;
		//look to all sounds
		foreach(AudioSource au in audiosources)
		{
			//mute it by invers the status depending which value it has
				au.mute = IsMute;
		}
		// Saved at once, so the next launch restores it in SetAudioSources.
		PlayerPrefsX.SetBool ("isMute", IsMute); 
	}


	//MUSIC AND SOUND PLAYER

	//call with clip and plays it
	//you should have the object reference of game object and song to call this funcions
	public void PLAY_sound(AudioClip clip,AudioSource source)
	{
		// Skipping while muted means no one-shot is left playing silently on the source, so
		// nothing becomes audible when the player unmutes.
		if(!IsMute)
		{
			source.PlayOneShot(clip);
		}
	}

	public void PLAY_sound_type(int i)
	{
		if(!IsMute)
		{
			// Values 1 to 6 pick the matching clip, and any other value falls back to type1.
			switch(i)
			{
			case 1: 
				adType.PlayOneShot(type1); 
				break;
			case 2: 
				adType.PlayOneShot(type2); 
				break;
			case 3: 
				adType.PlayOneShot(type3); 
				break;
			case 4:
				adType.PlayOneShot(type4); 
				break;
			case 5: 
				adType.PlayOneShot(type5); 
				break;
			case 6:
				adType.PlayOneShot(type6); 
				break;
			default: 
				adType.PlayOneShot(type1); 
				break;

			}
		}
	}
	
}
