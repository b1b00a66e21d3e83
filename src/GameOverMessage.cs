/*
 * Sets the attached Text to the localized new-best line when best is true, and to the game-over
 * line otherwise.
 */
using UnityEngine;
using UnityEngine.UI;
using I2.Loc;

public class GameOverMessage : MonoBehaviour
{
    public LocalizedString gameOver, newBest;

    public void SetFinalMessage(bool best)
    {
        if (best)
        {
            GetComponent<Text>().text = newBest;
        }
        else
        {
            GetComponent<Text>().text = gameOver;
        }
    }
}
