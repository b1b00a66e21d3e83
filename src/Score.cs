/*
 * Shows and accumulates the score for the current Constants.mode, stored in SecurePlayerPrefs
 * under a key and a second string that both carry the mode number. Awake reads the stored value,
 * Update copies score, font and theme color onto the Text each frame, and AddScore scales points
 * by a mode-based factor.
 */
using UnityEngine;
using UnityEngine.UI;

public class Score : MonoBehaviour {

	Text text;
	int score;
    public Font font;

    GameObject gameController;

	void Awake () {
        font = Resources.Load<Font>("Fonts/Economica-Bold");
		text = GetComponent<Text> ();
        gameController = GameObject.Find("GameController");

        text.color = Constants.gpCurrentScoreColor[Constants.theme];
		score = SecurePlayerPrefs.GetInt ("score" + Constants.mode.ToString() , "!074" + Constants.mode.ToString());
        text.font = font;
    }

	void Update(){
		if (text.text != score.ToString ())
			text.text = score.ToString ();
        if (text.font != font)
            text.font = font;
        if (text.color != Constants.gpCurrentScoreColor[Constants.theme])
        {
            text.color = Constants.gpCurrentScoreColor[Constants.theme];
        }
    }

	public int GetScore(){
		return score;
	}

	/// <summary>
	/// The factor is multiply from GameController under tunichRules, otherwise 4 for mode 2 and
	/// mode+1 for other modes, so 10 points in mode 1 add 20.
	/// </summary>
	void AddScore(int pt){
        if (GameSettings.tunichRules == true)
        {
            score += pt * gameController.GetComponent<GameController>().multiply;
        }
        else if (Constants.mode == 2)
        {
            score += pt * (Constants.mode + 2);
        }
        else
        {
            score += pt * (Constants.mode + 1);
        }
		SocialManager.Instance.RecordAchievement_Score(score);
	}

	void Reset(){
		score = 0;
        SecurePlayerPrefs.SetInt("score" + Constants.mode.ToString() ,score , "!074" + Constants.mode.ToString());
    }
	void SaveScore() {
        SecurePlayerPrefs.SetInt("score" + Constants.mode.ToString() ,score , "!074" + Constants.mode.ToString());
    }
}
