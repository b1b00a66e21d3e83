/*
 * Keeps the scene's canvas in a static instance, overwritten by each Awake. CantMovePieces locks
 * the pieces while the game is finished, while a level dialog is open, or while the rate dialog
 * shows.
 */
using UnityEngine;

public class GameCanvas : MonoBehaviour
{
    public GameObject forceReload;

    public static GameCanvas instance;

    void Awake()
    {
        instance = this;
    }

    public bool CantMovePieces()
    {
        if (GameObject.Find("GameController").GetComponent<GameController>().IsFinished())
        {
            return true;
        }
        if (!DialogsLevel.instance.isAllDeactive())
        {
            return true;
        }
        if (OBMENORate.instance.IsShowing())
        {
            return true;
        }
        return false;
    }
}
