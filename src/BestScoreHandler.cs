/*
 * Shows the best score saved for the current Constants.mode and recolours it whenever the theme
 * changes. On UpDateBestScore it stores a higher score and, in the Game scene, tells
 * CanvasContainer which final message to show.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class BestScoreHandler : MonoBehaviour
{
    public Text tx;

    void Awake()
    {
        tx.color = Constants.uiCup[Constants.theme];
    }   

    // Use this for initialization
    void Start()
    {                
       tx.text = SecurePlayerPrefs.GetInt("_bs" + Constants.mode.ToString(),"901074!bestScore"+ Constants.mode.ToString()).ToString();
    }

    // Update is called once per frame
    void Update()
    {
        if (tx.color != Constants.uiCup[Constants.theme])
        {
            tx.color = Constants.uiCup[Constants.theme];
        }
    }

    /// <summary>
    /// Only a strictly higher score counts as a new best; an equal score sends SetFinalMessage and
    /// leaves the stored value unchanged.
    /// </summary>
    private void UpDateBestScore(int currentScore)
    {

        

        if (currentScore > SecurePlayerPrefs.GetInt("_bs" + Constants.mode.ToString(), "901074!bestScore" + Constants.mode.ToString()))
        {
            if (SceneManager.GetActiveScene().name == "Game")
            {
                GameObject.Find("CanvasContainer").SendMessage("SetFinalMessageBest");
            }
            SecurePlayerPrefs.SetInt("_bs" + Constants.mode.ToString(), currentScore, "901074!bestScore" + Constants.mode.ToString());
            tx.text = currentScore.ToString();
        }else
        {
            if (SceneManager.GetActiveScene().name == "Game")
            {
                GameObject.Find("CanvasContainer").SendMessage("SetFinalMessage");
            }
        }
    }

    /// <summary>
    /// Reloads the label from the best score of whichever mode Constants.mode now holds.
    /// </summary>
    private void SetTextMode()
    {             
        tx.text = SecurePlayerPrefs.GetInt("_bs"+Constants.mode.ToString(), "901074!bestScore" + Constants.mode.ToString()).ToString();      
    }
}
