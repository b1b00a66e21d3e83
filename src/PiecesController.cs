/*
 * Places the piece tray for the screen's aspect ratio and drives each series of pieces through
 * GameController. GeneratePieces creates new pieces with their colliders off and clears isStart;
 * the pieces restore their colliders when their move-in ends. Reset repositions the pieces and
 * then regenerates and moves them in. In the Tutorial scene it stops after repositioning and may
 * advance the tutorial message.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PiecesController : MonoBehaviour
{
    public GameObject gameController;
    public bool isMovingIn;
    void Awake()
    {
        this.isMovingIn = false;

        this.SetPositionAtStart();
    }

    void Start()
    {
    }

    public void SetPositionAtStart()
    {
        // A ratio not listed here leaves the tray where the scene placed it. Piece.MoveIN adds
        // this y to its targets.
        if (AspectHandler.instance.GetRatio() == "9:16")
        {
            this.transform.position = new Vector3(0f, 10f, 0f);   
        }
        else if (AspectHandler.instance.GetRatio() == "10:16")
        {
            this.transform.position = new Vector3(0f, 15f, 0f);
        }
        else if (AspectHandler.instance.GetRatio() == "3:4")
        {
            // Only 3:4 also shrinks the tray, to 80%.
            this.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
            this.transform.position = new Vector3(0f, 75f, 0f);
        }
        else if (AspectHandler.instance.GetRatio() == "2:3")
        {
            this.transform.position = new Vector3(0f, 25f, 0f);
        }
        else if (AspectHandler.instance.GetRatio() == "3:5")
        {
            this.transform.position = new Vector3(0f, 15f, 0f);
        }
    }

    //generate new pieces
    public void GeneratePieces()
    {
        Debug.Log("GENERATE PIECES");

        //generate new pieces on the game controller
        this.gameController.GetComponent<GameController>().GenereteNewThreePieces();
        //disables the colliders of pieces
        this.DeactiveAllColliders();
        // Clearing isStart means PieceObject.PreActivate no longer hides pieces that are off.
        this.gameController.GetComponent<GameController>().isStart = false;
    }

    //move the pieces to the out of the windows screen for not be visible
    public void DeactivePieces()
    {
        Debug.Log("Deactive PIECES");
        this.gameController.GetComponent<GameController>().DeativeAllThreePieces();
        if (SceneManager.GetActiveScene().name == "Tutorial")
        {
            Tutorialhandler.instance.DeactiveHandHelper();
        }
    }

    //activate the colliders pieces
    public void ActiveAllColliders()
    {
        Debug.Log("ACTIVE ALL COLLIDERS");
        foreach (GameObject item in this.gameController.GetComponent<GameController>()._pieces)
        {
            item.GetComponent<Piece>().ActiveCollider();
        }
    }
    //deactivate the colliders pieces
    public void DeactiveAllColliders()
    {
        Debug.Log("Deactive ALL COLLIDERS");
        foreach (GameObject item in this.gameController.GetComponent<GameController>()._pieces)
        {
            item.GetComponent<Piece>().DeActiveCollider();
        }
    }

    public void Reset()
    {
        this.gameController.GetComponent<GameController>().ResetPiecesPos();

        if (SceneManager.GetActiveScene().name == "Tutorial")
        {
            if (GameSettings.tutorialVersion == 0)
            {
                // Tutorial version 0 shows a new message only for type indexes 0, 1 and 2. For
                // example, index 3 or 4 shows nothing. Other versions show one only at index 0.
                if (Tutorialhandler.instance.GetTypeIndex() < 4 && Tutorialhandler.instance.GetTypeIndex() != 3)
                {
                    Tutorialhandler.instance.NewMessage();                
                }
            }
            else
            {
                if (Tutorialhandler.instance.GetTypeIndex() == 0)
                {
                    Tutorialhandler.instance.NewMessage();                
                }
            }   

            // The tutorial never regenerates pieces here.
            return;
        }   
        // Generation comes before MoveINPieces, so the pieces move in with fresh values.
        this.GeneratePieces();
        
        this.gameController.GetComponent<GameController>().MoveINPieces();
    }
}
