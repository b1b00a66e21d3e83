/*
 * Switches the game scene's canvases between a play layout and a game-over layout, and controls
 * the pause and reload buttons, particles and final message. Index order in canvasList matters:
 * entries 0 and 1 form the play layout, entry 2 marks game over, and entries 1 onward form the
 * game-over layout, so at least three entries are needed. Awake publishes the static instance and
 * starts in the play layout.
 */
using System.Collections.Generic;
using UnityEngine;

public class CanvasContainer : MonoBehaviour {

    public List<GameObject> canvasList;
    public GameObject pauseBT, reloadBT;
    public GameObject particles, message;

    public static CanvasContainer instance;

    void Awake()
    {
        instance = this;
        ShowGamePlay();
    }

    // Use this for initialization
    void Start () {

    }
	
	// Update is called once per frame
	void Update () {
		
	}

    public bool isGameOver()
    {
        // Game over is detected solely by canvasList[2] being active.
        if(canvasList[2].activeSelf)
        {
            return true;
        }
        return false;
    }

    private void ActiveCanvasGamePlay()
    {
        reloadBT.SetActive(true);
        pauseBT.SetActive(true);
        // With four canvases this gives on, on, off, off.
        for (int i=0;i<canvasList.Count;i++)
        {
            if (i<2)
            {
                canvasList[i].SetActive(true);
            }
            else
            {
                canvasList[i].SetActive(false);
            }
        }
    }

    private void ActiveCanvasGameOver()
    {
        // With four canvases this gives off, on, on, on, so canvas 1 belongs to both layouts.
        for (int i = 0; i < canvasList.Count; i++)
        {
            if (i > 0)
            {
                canvasList[i].SetActive(true);
            }
            else
            {
                canvasList[i].SetActive(false);
            }
        }
    }

    /// <summary>
    /// Shows the play canvases without buttons or particles and hides the game-over canvas. Entries
    /// after index 2 are left as they were.
    /// </summary>
    private void ShowLastGameFromMagnifier()
    {
        particles.SetActive(false);
        reloadBT.SetActive(false);
        pauseBT.SetActive(false);
        canvasList[0].SetActive(true);
        canvasList[1].SetActive(true);
        canvasList[2].SetActive(false);
    }

    private void ShowGameOverFromMagnifier()
    {
        ActiveCanvasGameOver();
    }

    private void ShowGameOver()
    {
        ActiveCanvasGameOver();
        particles.SetActive(true);
    }

    private void ShowGamePlay()
    {
        ActiveCanvasGamePlay();
        particles.SetActive(false);
    }

    private void SetFinalMessageBest()
	{
        message.GetComponent<GameOverMessage>().SetFinalMessage(true);
    }

    private void SetFinalMessage()
	{
        message.GetComponent<GameOverMessage>().SetFinalMessage(false);
    }
}
