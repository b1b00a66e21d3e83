/*
 * Draws one piece's slice and handles dragging it with the mouse. On enable it reads its Piece's
 * rotation and colour and turns the sprite and shadow to match. On disable it writes the empty
 * marker 100 back into that Piece. Mouse down records the drag start and enlarges the collider.
 * Dragging moves the Piece. Trigger contacts with Hexagon objects set or clear the Piece's
 * currentRecive, and mouse up hands off to Piece.BackToStartPosBeforeDrag.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class PieceObject : MonoBehaviour
{
    public SpriteRenderer sr;
    public GameObject piece;

    public int rotation;

    Vector3 pos_move;
    float distance_to_screen;

    public GameObject gameController;
    public GameObject shadow, shadowContainer;
    
    /// <summary>
    /// World units the held piece is lifted above the pointer, so it shows above the touch point.
    /// </summary>
    float dragOffset = 44f;

    /// <summary>
    /// Index 0 is the shadow offset at rest and index 1 is the offset while held. Both keep z at 1.
    /// </summary>
    List<Vector3> shadowPos = new List<Vector3>
    {
        new Vector3(0f, -2f, 1f),
        new Vector3(0f, -8f , 1f)
    };

    void Awake()
    {
        this.gameController = GameObject.Find("GameController");
    }

    void OnEnable()
    {
        this.PreActivate();
    }
    void FixedUpdate()
    {
        // Forces the shadow container back to z 1 whenever anything else changes it.
        if (this.shadowContainer.transform.localPosition.z != 1f)
        {
            Vector3 pos = this.shadowContainer.transform.localPosition;
            pos.z = 1f;
            this.shadowContainer.transform.localPosition = pos;
        }
    }

    public void PreActivate()
    {
        // Before the first series is generated (isStart), a piece that is off hides itself and its
        // shadow rather than show a rotation.
        this.shadowContainer.transform.localPosition = shadowPos[0];
        //in order not to show the direction of the hidden pieces at the start of scene
        if (!this.piece.GetComponent<Piece>().isOn && gameController.GetComponent<GameController>().isStart)
        {
            this.gameObject.SetActive(false);
            this.shadow.SetActive(false);
            return;
        }

        // Each step turns the sprite 60 degrees clockwise: 0→240, 1→180, 2→120, 3→60, 4→0, and
        // anything else (5)→-60. For example, rotation 3 gives 60° on both the sprite and the
        // shadow.
        this.rotation = piece.GetComponent<Piece>().rotationIndex;
        this.sr.sprite = ImageLoader.instance.pieceSlice[piece.GetComponent<Piece>().indexSpriteColor];
        
        switch (this.rotation)
        {
            case 0:
                this.transform.localRotation = Quaternion.Euler(0f, 0f, 240f);
                this.shadow.transform.localRotation = Quaternion.Euler(0f, 0f, 240f);
                break;
            case 1:
                this.transform.localRotation = Quaternion.Euler(0f, 0f, 180f);
                this.shadow.transform.localRotation = Quaternion.Euler(0f, 0f, 180f);
                break;
            case 2:
                this.transform.localRotation = Quaternion.Euler(0f, 0f, 120f);
                this.shadow.transform.localRotation = Quaternion.Euler(0f, 0f, 120f);
                break;
            case 3:
                this.transform.localRotation = Quaternion.Euler(0f, 0f, 60f);
                this.shadow.transform.localRotation = Quaternion.Euler(0f, 0f, 60f);
                break;
            case 4:
                this.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
                this.shadow.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
                break;
            default:
                this.transform.localRotation = Quaternion.Euler(0f, 0f, -60f);
                this.shadow.transform.localRotation = Quaternion.Euler(0f, 0f, -60f);
                break;
        }
        piece.GetComponent<Piece>().isOn = true;
        this.shadow.SetActive(true);
    }

    void OnDisable()
    {
        // Disabling the visual also empties the logical piece: its indexes go back to 100 and isOn
        // to false.
        this.piece.GetComponent<Piece>().rotationIndex = 100;
        this.piece.GetComponent<Piece>().indexSpriteColor = 100;
        
        this.sr.sprite = null;
        this.piece.transform.position = Vector3.zero;
        this.piece.GetComponent<Piece>().isOn = false;
        this.shadow.SetActive(false);
    }

    public void SetRadius(float radius)
    {
        // Set to 8 while held. Piece restores the default radius through
        // ElementController.SetDefaultRadius.
        this.GetComponent<CircleCollider2D>().radius = radius ;
    }

    void OnMouseDown()
    {
        // All three mouse handlers share these gates. If touch is blocked by the time of release,
        // BackToStartPosBeforeDrag is not called.
        if (!this.gameController.GetComponent<GameController>().canTouch || !AspectHandler.instance.canTouch)
        {
            return;
        }

        if (SceneManager.GetActiveScene().name == "Game" && GameCanvas.instance.CantMovePieces())
        {
            return;
        }

        this.gameController.GetComponent<GameController>().StopShakePieces();

        this.shadowContainer.transform.localPosition = this.shadowPos[1];
        
        Debug.Log("MOUSE DOWN ON OBJECT " + this.piece.name);
        // BackToStartPosBeforeDrag needs this value; while it is zero, the release does nothing.
        this.piece.GetComponent<Piece>().startDragPos = this.piece.transform.position;
        SetRadius(8f);
        this.piece.GetComponent<Piece>().gameController.GetComponent<GameController>().SetNeutralSelectionToAllHexa();
    }
    void OnMouseDrag()
    {
        if (!this.gameController.GetComponent<GameController>().canTouch || !AspectHandler.instance.canTouch)
        {
            return;
        }

        if (SceneManager.GetActiveScene().name == "Game" && GameCanvas.instance.CantMovePieces())
        {
            return;
        }
        
        // Taking the object's own screen depth keeps ScreenToWorldPoint on the piece's plane.
        this.distance_to_screen = Camera.main.WorldToScreenPoint(this.gameObject.transform.position).z;
        this.pos_move = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, this.distance_to_screen));

        // z -8 matches the depth Piece uses for its return tween.
        this.piece.transform.position = new Vector3(this.pos_move.x, this.pos_move.y + this.dragOffset, -8f);
    }

    void OnMouseUp()
    {
        if (!this.gameController.GetComponent<GameController>().canTouch || !AspectHandler.instance.canTouch)
        {
            return;
        }

        if (SceneManager.GetActiveScene().name == "Game" && GameCanvas.instance.CantMovePieces())
        {
            return;
        }

        this.piece.GetComponent<Piece>().BackToStartPosBeforeDrag();
        this.piece.GetComponent<Piece>().gameController.GetComponent<GameController>().SetNeutralSelectionToAllHexa();
        this.shadowContainer.transform.localPosition = this.shadowPos[0];
    }

    void OnTriggerEnter2D(Collider2D other)
    {  
        if (other.gameObject.tag == "Hexagon")
        {
            Debug.Log("ENTER IN = " + other.gameObject.name);

            // A hexagon is accepted only if its elementsFilled does not already hold this
            // rotation. For example, rotation 2 over a hexagon whose list contains 2 gives
            // SelectorWrong and no receiver.
            if (!other.gameObject.GetComponent<Hexagon>().elementsFilled.Contains(this.piece.GetComponent<Piece>().rotationIndex))
            {
                this.piece.GetComponent<Piece>().currentRecive = other.gameObject;
                other.gameObject.GetComponent<Hexagon>().SelectorOK(this.piece.GetComponent<Piece>().indexSpriteColor, this.piece.GetComponent<Piece>().rotationIndex);
            }
            else
            {
                this.piece.GetComponent<Piece>().currentRecive = null;
                other.gameObject.GetComponent<Hexagon>().SelectorWrong();
            }
        }
    }

    void OnTriggerExit2D(Collider2D other)
    {
        if (other.gameObject.tag == "Hexagon")
        {
            Debug.Log("EXIT FROM = " + other.gameObject.name);
            
            // currentRecive is cleared only when leaving that same hexagon, so leaving an
            // overlapping neighbour does not drop the target.
            if (this.piece.GetComponent<Piece>().currentRecive == other.gameObject)
            {
                this.piece.GetComponent<Piece>().currentRecive = null;
            }

            other.gameObject.GetComponent<Hexagon>().SelectorNeutral();
        }
    }
}
