/*
 * Handles the logical side of one draggable piece: its rotation and colour indexes, its on/off
 * state, and its positions. Its values are copied to and from a PieceData for saving, through the
 * SaveData events. A PieceObject child calls in when a drag ends. The piece then either hands its
 * slice to the hexagon it was released over, or tweens back to where the drag began. Placement can
 * then refill the three pieces, end the game or shake unplaceable pieces. MoveIN and MoveOUT
 * animate the series in and out, and the two end listeners restore colliders or start the next
 * series.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Piece : MonoBehaviour
{
    /// <summary>
    /// Snapshot that StoreData fills from the four fields below and LoadData copies back. The same
    /// instance is what ApplyData passes to SaveData.
    /// </summary>
    public PieceData data = new PieceData();

    /// <summary>
    /// FixedUpdate copies this field onto the GameObject's name. ListenerMoveOUTEnd tests that
    /// GameObject name against "Piece2", so a loaded name changes which piece starts a new series.
    /// </summary>
    public string name;
    /// <summary>
    /// Holds 0 to 5 while the piece carries a slice, and 100 when it is empty. Generate,
    /// DeactivePiece, Reset and ListenerMoveINEnd all read or write that 100 marker.
    /// </summary>
    public int rotationIndex;
    public int indexSpriteColor;
    public bool isOn;

    /// <summary>
    /// World position at mouse down, written by PieceObject. Vector3.zero means no drag is
    /// recorded.
    /// </summary>
    public Vector3 startDragPos;

    /// <summary>
    /// Local resting position, captured once in Update. Reset and ResetPieceData return the piece
    /// here.
    /// </summary>
    public Vector3 localOutPos;

    /// <summary>
    /// Hexagon currently under the piece, set and cleared by PieceObject's triggers. At release,
    /// non-null means place and null means go back.
    /// </summary>
    public GameObject currentRecive;

    float timeToBackAnim;

    Vector3 startedLocalPos;

    public GameObject gameController;

    void Awake()
    {
        this.gameController = GameObject.Find("GameController");
    }

    // Start is called before the first frame update
    void Start()
    {
        // Six times the first frame's delta; at 60 fps that is about 0.1 s. Both the return tween
        // and the delayed ResetAfterBack use it, so they finish together.
        this.timeToBackAnim = Time.deltaTime * 6;
        this.startDragPos = Vector3.zero;


        this.currentRecive = null;

        this.localOutPos = Vector3.zero;
    }

    void Update()
    {
        // Records the first non-zero local position only. A piece sitting exactly at local zero
        // keeps checking until it moves.
        if (this.localOutPos == Vector3.zero && this.transform.localPosition != Vector3.zero)
        {
           this.localOutPos = this.transform.localPosition; 
        }
    }

    void FixedUpdate()
    {
        // Keeps the GameObject's name in step with the name field, for example after LoadData has
        // replaced it.
        if (this.gameObject.name != this.name)
        {
            this.gameObject.name = this.name;
        }
    }

    public void StoreData()
    {
        this.data.name = this.name;
        this.data.rotationIndex = this.rotationIndex;
        this.data.indexSpriteColor = this.indexSpriteColor;
        this.data.isOn = this.isOn;
    }
    public void LoadData()
    {
        this.name = this.data.name;
        this.rotationIndex = this.data.rotationIndex;
        this.indexSpriteColor = this.data.indexSpriteColor;
        this.isOn = this.data.isOn;
    }
    public void ApplyData()
    {
        SaveData.AddPieceData(this.data);
    }

    void OnEnable()
    {
        // StoreData is subscribed before ApplyData, and a multicast event runs its handlers in
        // that order. So data holds the current fields by the time it is handed to
        // SaveData.AddPieceData.
        SaveData.OnLoaded += LoadData;
        SaveData.OnBeforeSave += StoreData;
        SaveData.OnBeforeSave += ApplyData;
    }
    void OnDisable()
    {
        SaveData.OnLoaded -= LoadData;
        SaveData.OnBeforeSave -= StoreData;
        SaveData.OnBeforeSave -= ApplyData;
    }
    
    public void GeneratePiece(Vector3 pos)
    {
        this.Generate(pos);
    }

    void Generate(Vector3 pos)
    {
        // Only an empty piece (rotation 100) is rerolled. Integer Random.Range excludes its upper
        // bound, so the rotation is 0 to 5 and the colour is any index of pieceSlice. Loaded
        // values are kept as they are.
        if (this.rotationIndex == 100)
        {
            this.rotationIndex = Random.Range(0, 6);
            this.indexSpriteColor = Random.Range(0, ImageLoader.instance.pieceSlice.Count);
        }
        // Remembered so DeactivePiece can return the piece here after it is placed or has moved
        // out.
        this.startedLocalPos = pos;
        this.gameObject.transform.localPosition = pos;

        this.GetComponentInChildren<ElementController>().ActiveObject();
    }

    public void ActiveCollider()
    {
        this.GetComponentInChildren<ElementController>().ActiveCollider();
    }
    public void DeActiveCollider()
    {
        this.GetComponentInChildren<ElementController>().DeActiveCollider();
    }
    
    public void DeactivePiece(Vector3 pos)
    {
        // Unlike Reset, leaves isOn unchanged and moves to the given position rather than
        // localOutPos.
        this.rotationIndex = 100;
        this.indexSpriteColor = 100;
        this.GetComponentInChildren<ElementController>().DeactiveObject();
        this.gameObject.transform.localPosition = pos;
    }
    public void Reset()
    {
        this.rotationIndex = 100;
        this.indexSpriteColor = 100;
        this.GetComponentInChildren<ElementController>().DeactiveObject();
        this.isOn = false;
        this.gameObject.transform.localPosition = this.localOutPos;
    }
    /// <summary>
    /// Same as Reset, except the child ElementController is not deactivated.
    /// </summary>
    public void ResetPieceData()
    {
        this.rotationIndex = 100;
        this.indexSpriteColor = 100;
        this.isOn = false;

        this.gameObject.transform.localPosition = this.localOutPos;
    }

    public void BackToStartPosBeforeDrag()
    {
        // Zero stands for no recorded drag start, so nothing is animated.
        if (this.startDragPos == Vector3.zero)
        {
            Debug.Log("Error : can't back to start pos after we drag because 'startDragPos' is null");
            return;
        }

        // The collider stays off during the return animation. ResetAfterBack turns it back on on a
        // miss; on a hit it stays off because the piece is now empty.
        this.DeActiveCollider();

        if (this.currentRecive == null)
        {
            SoundsManager.Instance.PLAY_sound(SoundsManager.Instance.sfx_piece_misplaced, SoundsManager.Instance.adGeneric);
            // The Invoke delay equals the tween time. ResetAfterBack then snaps to startDragPos as
            // the piece arrives, which also restores z from the tween's -8.
            this.Invoke("ResetAfterBack", timeToBackAnim);
            
            iTween.MoveTo(this.gameObject, new Vector3(this.startDragPos.x, this.startDragPos.y, -8f), this.timeToBackAnim);

            this.gameController.GetComponent<GameController>().MadeShakePieceIfSomethingNotPlaceble();
        }
        else
        {
            // The slice must be handed over before DeactivePiece overwrites rotationIndex and
            // indexSpriteColor with 100.
            this.currentRecive.GetComponent<Hexagon>().AddSlice(this.rotationIndex, this.indexSpriteColor);

            this.currentRecive = null;

            this.DeactivePiece(startedLocalPos);
            if (SceneManager.GetActiveScene().name == "Tutorial")
            {
                Tutorialhandler.instance.ActiveHandHelper();
            }

            Debug.Log("RESET POSITION");
            // This world position replaces the local position DeactivePiece has just set.
            this.gameObject.transform.position = this.startDragPos;
            this.startDragPos = Vector3.zero;
            this.GetComponentInChildren<ElementController>().SetDefaultRadius();
            this.GenerateNewSerieIfAllElementsAreEmpty();
        }
    }

    void ResetAfterBack()
    {
        Debug.Log("RESET POSITION");
        this.gameObject.transform.position = this.startDragPos;
        this.startDragPos = Vector3.zero;
        this.GetComponentInChildren<ElementController>().SetDefaultRadius();
        this.ActiveCollider();
    }

    /// <summary>
    /// After a placement there are three outcomes. If every piece is off, PiecesController.Reset
    /// brings a new series. Otherwise GameController decides between game over and shaking the
    /// pieces that can't be placed.
    /// </summary>
    void GenerateNewSerieIfAllElementsAreEmpty()
    {
        if (this.gameController.GetComponent<GameController>().areAllPiecesOff())
        {
            Debug.Log("generate 3 new pieces because all current pieces are placed");
            this.GetComponentInParent<PiecesController>().Reset();
        }
        else
        {
            if (this.gameController.GetComponent<GameController>().isToGameOver())
            {
                Debug.Log("some pieces are nol placeble....GAMEOVER");
                this.gameController.SendMessage("TryGameOver");
            }
            else
            {
                Debug.Log("don't generate 3 new pieces because NOT all pieces are placed");

                this.gameController.GetComponent<GameController>().MadeShakePieceIfSomethingNotPlaceble();
            }

            
        }
       
    }

    //Move Pieces IN out of the screen when loaded the next honeycomb
    public void MoveIN(Vector3 pos, float delay)
    {
        // The tween waits for delay and then runs for timePieceArrive, so the listener fires at
        // delay + timePieceArrive, when the piece lands.
        this.Invoke("ListenerMoveINEnd", Constants.timePieceArrive + delay);

        // The target y is offset by the PiecesController's world y, because SetPositionAtStart
        // gives that parent a different height for each aspect ratio.
        iTween.MoveTo
        (
            this.gameObject,
            iTween.Hash
                (
                    "x",
                    pos.x,
                    "y", pos.y + this.GetComponentInParent<PiecesController>().gameObject.transform.position.y,
                    "time",
                    Constants.timePieceArrive,
                    "delay",
                    delay,
                    "easetype",
                    iTween.EaseType.spring
                )
        );
    }

    //Move Pieces OUT of the screen when new three pieces are generated
    public void MoveOUT(Vector3 pos)
    {
        // The collider goes off at once, so a piece on its way out can't be grabbed.
        ListenerMoveOUTStart();
        this.Invoke("ListenerMoveOUTEnd", Constants.timePieceArrive);

        iTween.MoveTo
        (
            this.gameObject,
            iTween.Hash
                (
                    "x",
                    pos.x,
                    "y",
                    pos.y + this.GetComponentInParent<PiecesController>().gameObject.transform.position.y,
                    "time",
                    Constants.timePieceArrive
                )
        );
    }

    void ListenerMoveINEnd()
    {
        // Only pieces that are on and hold real indexes get their collider back. In the Tutorial
        // scene, only _pieces[2] shows the hand helper.
        if (this.isOn && this.rotationIndex != 100 && this.indexSpriteColor != 100)
        {
            this.GetComponentInChildren<ElementController>().ActiveCollider();
            if (SceneManager.GetActiveScene().name == "Tutorial" && this.gameObject == gameController.GetComponent<GameController>()._pieces[2])
            {
                Tutorialhandler.instance.ActiveHandHelper();
            }
        }
    }

    void ListenerMoveOUTStart()
    {
        this.GetComponentInChildren<ElementController>().DeActiveCollider();
    }


    public void ListenerMoveOUTEnd()
    {
        this.DeactivePiece(startedLocalPos);
        // Only the piece named Piece2 starts the next series, so it is generated once rather than
        // once for every piece that moves out.
        if (this.gameObject.name == "Piece2")
        {
            this.NewSerieAfterRefresh();
        }
    }

    void NewSerieAfterRefresh()
    {
        // The new pieces are generated with their colliders off. MoveIN then brings them on
        // screen, and ListenerMoveINEnd restores each collider on arrival.
        this.GetComponentInParent<PiecesController>().GeneratePieces();
        //we activate the colliders an insert the sprites in the windows
        this.gameController.GetComponent<GameController>().MoveINPieces();
    }
}
