/*
 * Persistent music player: one looping AudioSource at volume 0.3 cycles through three clips loaded
 * from Resources, for the main menu, in-game and game over. IsMute holds the intended state, and
 * Update copies it to the source every frame. Update then starts or swaps the clip to match the
 * scene and, in Game, whether GameController reports the game finished. ChangeSoundsStatus toggles
 * and saves the mute choice; PauseAndResumeMusic toggles without saving.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class AudioManager : MonoBehaviour
{
    public static AudioManager Instance;
    AudioListener audioLinstener;
    public AudioSource ad;



    AudioClip[] musics;
    bool _isMute = false;

    public GameObject gameController;
    float volumeMusic = 0.3f;

    private void Awake()
    {
        if (Instance != null && Instance != this)
        {
            Destroy(gameObject);
            return;
        }
        Instance = this;
        DontDestroyOnLoad(gameObject);
    }
    // Use this for initialization
    void Start()
    {        
        ad = gameObject.AddComponent<AudioSource>();
        ad.playOnAwake = false;
        ad.volume = volumeMusic;
        ad.loop = true;

        musics = new AudioClip[]{Resources.Load("Sounds/loop_main") as AudioClip,
                                            Resources.Load("Sounds/loop_game") as AudioClip,
                                            Resources.Load("Sounds/loop_gameover") as AudioClip};

        // Music starts muted when no preference has been saved.
        ad.mute = PlayerPrefsX.GetBool("isMuteMusic",true);

        ad.clip = musics[0];
        IsMute = ad.mute;


        // Cleared here and looked up again by Update whenever the Game scene is active and the
        // reference is null. A destroyed GameController compares equal to null in Unity, so each
        // new Game scene's controller is found again.
        gameController = null;
    }

    public bool IsMute
    {
        get
        {
            return _isMute;
        }
        set
        {
            _isMute = value;
        }
    }

    public void ChangeSoundsStatus()
    {
        IsMute = !IsMute;
        ad.mute = IsMute;
        PlayerPrefsX.SetBool("isMuteMusic",IsMute);
    }


    public void InitializeSingleton()
    {
    }
    /// <summary>
    /// Toggle for temporary pauses; unlike ChangeSoundsStatus it does not write the preference, so
    /// the saved state is unchanged.
    /// </summary>
    public void PauseAndResumeMusic()
    {
        IsMute = !IsMute;
        ad.mute = IsMute;
    }



    void Update()
    {
        if (gameController == null)
        {
            if (SceneManager.GetActiveScene().name == "Game")
            {
                gameController = GameObject.Find("GameController");
            }
        }

        if (IsMute)
        {
            if (!ad.mute)
            {
                ad.mute = true;
            }
        }
        else
        {
            if (ad.mute)
            {
                ad.mute = false;
            }

            // Nothing playing: choose the clip for the scene and start it. In Game, before
            // GameController is found, the current clip is played as it is.
            if (!ad.isPlaying)
            {
                if (SceneManager.GetActiveScene().name != "Game")
                {
                    ad.clip = musics[0];
                }
                else
                {
                    if (gameController != null)
                    {
                        if (gameController.GetComponent<GameController>().IsFinished())
                        {
                            ad.clip = musics[2];
                        }
                        else
                        {
                            ad.clip = musics[1];
                        }
                    }
                }
                ad.Play();
            }

            else //daca se canta ceva
            {
                // Already playing: restart only when the clip no longer fits; finishing a game,
                // for example, swaps the in-game loop for the game-over loop once.
                if (SceneManager.GetActiveScene().name != "Game")
                {
                    if (ad.clip != musics[0])
                    {
                        ad.Stop();
                        ad.clip = musics[0];
                        ad.Play();
                    }

                }
                else
                {
                    if (gameController != null)
                    {
                        if (gameController.GetComponent<GameController>().IsFinished())
                        {
                            if (ad.clip != musics[2])
                            {
                                ad.Stop();
                                ad.clip = musics[2];
                                ad.Play();
                            }
                        }
                        else
                        {
                            if (ad.clip != musics[1])
                            {
                                ad.Stop();
                                ad.clip = musics[1];
                                ad.Play();
                            }
                        }
                    }
                }
            }
        }


    }
}
