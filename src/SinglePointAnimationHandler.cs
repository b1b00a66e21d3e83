/*
 * Replays a point popup: each start method finds GameController if needed, switches point off,
 * sets value, then switches point on so that its OnEnable reads the new value. Value must be
 * assigned before SetActive(true).
 */
using UnityEngine;

public class SinglePointAnimationHandler : MonoBehaviour
{
    public GameObject point;
    public GameObject gameController;
    public int value;

    public void StartPointAnim () {
        if(gameController == null)
        {
            gameController = GameObject.Find("GameController");
        }
        
        // Disabling first makes the SetActive(true) below fire OnEnable even while the popup is
        // still showing.
        if(point.activeSelf == true)
        {
            point.SetActive(false);
        }

        // Per-point value is multiply under tunichRules, otherwise 1, 2 or 4 for mode 0, mode 1
        // and any other mode.
        if (GameSettings.tunichRules == true)
        {
            value = gameController.GetComponent<GameController>().multiply;
        }
        else
        {
            if(Constants.mode == 0){
                value = 1;
            }
            else if(Constants.mode == 1){
                value = 2;
            }
            else {
                value = 4;
            }
        }

        point.SetActive(true);
    }

    public void StartPointAnimComplete()
    {
        if (gameController == null)
        {
            gameController = GameObject.Find("GameController");
        }

        if (point.activeSelf == true)
        {
            point.SetActive(false);
        }

        // The completion bonus is 5, 10 or 20 by mode; under tunichRules every mode uses 5 times
        // multiply, so a multiply of 3 gives 15.
        if (Constants.mode == 0)
        {
            value = 5;
            if (GameSettings.tunichRules == true)
            {
                value *= gameController.GetComponent<GameController>().multiply;
            }
        }
        else if (Constants.mode == 1)
        {
            value = 10;
            if (GameSettings.tunichRules == true)
            {
                value = 5;
                value *= gameController.GetComponent<GameController>().multiply;
            }
        }
        else
        {
            value = 20;
            if (GameSettings.tunichRules == true)
            {
                value = 5;
                value *= gameController.GetComponent<GameController>().multiply;
            }
        }

        point.SetActive(true);
    }
}
