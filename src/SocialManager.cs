using UnityEngine;
using GooglePlayGames;
using UnityEngine.SocialPlatforms;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
 
/// <summary>
/// Persistent singleton that wraps Social calls once Play Games has been activated as the platform.
/// </summary>
public class SocialManager : MonoBehaviour {

	//create a singleton of class
	public static SocialManager Instance;

	//here it holds the id of leaderboard created in google play console
	string leaderboardID = string.Empty;
	string leaderboardIDExpert = string.Empty;

	//here it holds the id of achievements created in google play console
	string ach_score_50 = string.Empty;
	string ach_score_100 = string.Empty;
	string ach_score_250 = string.Empty;
	string ach_score_500 = string.Empty;
	string ach_score_1000 = string.Empty;
	string ach_score_1500 = string.Empty;
	string ach_score_2000 = string.Empty;
	string ach_score_3000 = string.Empty;
	string ach_score_5000 = string.Empty;
	string ach_score_10000 = string.Empty;


	string ach_hexa_1 = string.Empty;
	string ach_hexa_2 = string.Empty;
	string ach_hexa_3 = string.Empty;
	string ach_hexa_4 = string.Empty;
	string ach_hexa_6 = string.Empty;

	string ach_level_medium = string.Empty;
	string ach_level_hard = string.Empty;

	void Awake ()
	{
		//make singleton if exist one exi calss and destroy scene object
		if(Instance!=null && Instance!=this)
		{
			// A duplicate from a reloaded scene destroys itself and returns, so the surviving
			// instance keeps its ids.
			Destroy (gameObject);
			return;
		}
		//assign this instace and insert do not destroy method
		Instance = this;
		DontDestroyOnLoad (gameObject);
		
		//initialize leader board id
		leaderboardID = "LEADERBOARD_ID_PLACEHOLDER";
		leaderboardIDExpert = "LEADERBOARD_EXPERT_ID_PLACEHOLDER";

		ach_score_50 = "ACHIEVEMENT_SCORE_50_ID_PLACEHOLDER";
		ach_score_100 = "ACHIEVEMENT_SCORE_100_ID_PLACEHOLDER";
		ach_score_250 = "ACHIEVEMENT_SCORE_250_ID_PLACEHOLDER";
		ach_score_500 = "ACHIEVEMENT_SCORE_500_ID_PLACEHOLDER";
		ach_score_1000 = "ACHIEVEMENT_SCORE_1000_ID_PLACEHOLDER";
		ach_score_1500 = "ACHIEVEMENT_SCORE_1500_ID_PLACEHOLDER";
		ach_score_2000 = "ACHIEVEMENT_SCORE_2000_ID_PLACEHOLDER";
		ach_score_3000 = "ACHIEVEMENT_SCORE_3000_ID_PLACEHOLDER";
		ach_score_5000 = "ACHIEVEMENT_SCORE_5000_ID_PLACEHOLDER";
		ach_score_10000 = "ACHIEVEMENT_SCORE_10000_ID_PLACEHOLDER";

		ach_hexa_1 = "ACHIEVEMENT_HEXA_1_ID_PLACEHOLDER";
		ach_hexa_2 = "ACHIEVEMENT_HEXA_2_ID_PLACEHOLDER";
		ach_hexa_3 = "ACHIEVEMENT_HEXA_3_ID_PLACEHOLDER";
		ach_hexa_4 = "ACHIEVEMENT_HEXA_4_ID_PLACEHOLDER";
		ach_hexa_6 = "ACHIEVEMENT_HEXA_6_ID_PLACEHOLDER";

		ach_level_medium = "ACHIEVEMENT_LEVEL_MEDIUM_ID_PLACEHOLDER";
		ach_level_hard = "ACHIEVEMENT_LEVEL_HARD_ID_PLACEHOLDER";

	}


	// Use this for initialization
	void Start () 
	{
		PlayGamesPlatform.DebugLogEnabled = true; 
		// Activate must run before Authenticate so that Social.localUser goes to Play Games.
		PlayGamesPlatform.Activate();
		Authenticate();

	}

	//calling this whe player click on left help button score page
	public void Authenticate()
	{
		//if is editor return
		if(Application.isEditor)
		{
			return;
		}

		// Already signed in, so no second sign-in prompt is started.
		if(Social.localUser.authenticated)
		{
			return;
		}

		Social.localUser.Authenticate(ProcessAuthentication );
	}

	void ProcessAuthentication(bool success)
	{
		//if success
		if(success)
		{
			// Only logged. A failed sign-in is not retried until a later call to Authenticate.
			Debug.Log ("Authenticated, checking achievements");
		}
		//if not done
		else 
			Debug.Log ("Failed to authenticate");
	}

	//show leaderboard created
	public void ShowLeaderBoard()
	{
		if(Application.isEditor)
		{
			return;
		}

		if(Social.localUser.authenticated)
		{
			Social.ShowLeaderboardUI(); 
		}
		else
		{
			// When signed out this only starts sign-in, and the leaderboard is not opened
			// afterwards, so the player has to tap again.
			Authenticate ();
		}
	}

	public void ShowAchievement()
	{
		//if is editor return
		if(Application.isEditor)
		{
			return;
		}

		if(Social.localUser.authenticated)
		{
			Social.ShowAchievementsUI();
		}
		else
		{
			Authenticate ();
		}
	}

	//method to add a result to leaderborad in google play
	void RecordAScore(int result)
	{
		//if is editor return
		if(Application.isEditor)
		{
			return;
		}

		//assign if player is authenticated
		if(Social.localUser.authenticated)
		{
			//if is normal mode
            if (GameSettings.tunichRules)
            {
                // post score in normal leaderboard
                if(Constants.mode==0||Constants.mode==1)
                {
                    // post score here in case normal mode
				    Social.ReportScore(result,leaderboardID,(bool success)=>
				    {
                        //if response goes right
					    if(success)
					    {
						    Debug.Log("Recorded score to leaderboard");
					    }
                        //if not
					    else
						    Debug.Log("Error: not recorded score to leaderboard");
				    });
                }
                //if is expert mode
                else
                {
                    // post score here in expert mode
                    Social.ReportScore(result, leaderboardIDExpert, (bool success) =>
                    {
                        //if response goes right
                        if (success)
                        {
                            Debug.Log("Recorded score to leaderboard");
                        }
                        //if not
                        else
                            Debug.Log("Error: not recorded score to leaderboard");
                    });
                }               
            }
            //insert it already in only one plataform
            else
            {
				// post score here in case normal mode
				Social.ReportScore(result,leaderboardID,(bool success)=>
				{
					//if response goes right
					if(success)
					{
						Debug.Log("Recorded score to leaderboard");
					}
					//if not
					else
						Debug.Log("Error: not recorded score to leaderboard");
				});
			}
		}
	}

	public void RecordAchievement_Score(int score)
	{
		// Each threshold is checked on its own, so every lower achievement is reported again. For
		// example, a score of 1200 reports 50, 100, 250, 500 and 1000. Progress 100.0 means fully
		// unlocked.
		if(score < 50 || !Social.localUser.authenticated||Application.isEditor)
			return;
		
		if(score>=50)
		{
			Social.ReportProgress(ach_score_50,100.0,(bool success) =>{});
		}
		if(score>=100)
		{
			Social.ReportProgress(ach_score_100,100.0,(bool success) =>{});

		}
		if(score>=250)
		{
			Social.ReportProgress(ach_score_250,100.0,(bool success) =>{});
		}
		if(score>=500)
		{
			Social.ReportProgress(ach_score_500,100.0,(bool success) =>{});
		}
		if(score>=1000)
		{
			Social.ReportProgress(ach_score_1000,100.0,(bool success) =>{});
		}
		if(score>=1500)
		{
			Social.ReportProgress(ach_score_1500,100.0,(bool success) =>{});
		}
		if(score>=2000)
		{
			Social.ReportProgress(ach_score_2000,100.0,(bool success) =>{});
		}
		if(score>=3000)
		{
			Social.ReportProgress(ach_score_3000,100.0,(bool success) =>{});
		}
		if(score>=5000)
		{
			Social.ReportProgress(ach_score_5000,100.0,(bool success) =>{});
		}
		if(score>=10000)
		{
			Social.ReportProgress(ach_score_10000,100.0,(bool success) =>{});
		}

	}
	
	public void RecordAchievement_HexaBomob(int index)
	{
		// Nothing is recorded in the scene named "Tutorial".
		if(!Social.localUser.authenticated
		   ||SceneManager.GetActiveScene().name == "Tutorial"||Application.isEditor
		   )
			return;

        //record if its in (Normal) mode
        if(GameSettings.tunichRules)
        {
            // Under tunichRules the index is ignored and only hexa_1 is reported.
            Social.ReportProgress(ach_hexa_1, 100.0, (bool success) => { });
        }
        //if is (Sprint) mode
        else
        if (Constants.mode == 0)
        {
            // activate achievement of hexagons
            if (index == 0)
            {
                Social.ReportProgress(ach_hexa_1, 100.0, (bool success) => { });
            }
            else if (index == 1)
            {
                Social.ReportProgress(ach_hexa_2, 100.0, (bool success) => { });
            }
            else
                Social.ReportProgress(ach_hexa_3, 100.0, (bool success) => { });
        }
        else
        //if is (Marathon) mode
        if (Constants.mode == 1)
        {
            // activate achievement of hexagons
            if (index == 0)
            {
                Social.ReportProgress(ach_hexa_3, 100.0, (bool success) => { });

            }
            else if (index == 1)
            {
                Social.ReportProgress(ach_hexa_4, 100.0, (bool success) => { });
            }
            else
                Social.ReportProgress(ach_hexa_6, 100.0, (bool success) => { });
        }
        else
        //if is (Expert) Mode
        {
            Social.ReportProgress(ach_hexa_6, 100.0, (bool success) => { });
        }
	}

	public void RecordAchievement_Level(int index)
	{
		if(!Social.localUser.authenticated||Application.isEditor)
			return;

		// Only 0 gives medium. Every other value, including negatives, gives hard.
		if(index==0)
		{
			Social.ReportProgress(ach_level_medium,100.0,(bool success) =>{});
		}
		
		else
			Social.ReportProgress(ach_level_hard,100.0,(bool success) =>{});

	}
}
