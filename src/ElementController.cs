/*
 * Wraps one board element: it shows or hides the piece object, turns the piece's 2D collider on or
 * off, and resets the piece to the radius set in the Inspector. The shake triggers go to the
 * Animator on this object, not on the piece.
 */
using UnityEngine;

public class ElementController : MonoBehaviour
{
    public GameObject pieceObject;
    public float defaultRadius;

    public void ActiveObject()
    {
        pieceObject.SetActive(true);
    }

    public void DeactiveObject()
    {
        pieceObject.SetActive(false);
    }

    public void ActiveCollider()
    {
        pieceObject.GetComponent<Collider2D>().enabled = true;
    }

    public void DeActiveCollider()
    {
        pieceObject.GetComponent<Collider2D>().enabled = false;
    }

    public void SetDefaultRadius()
    {
        pieceObject.GetComponent<PieceObject>().SetRadius(defaultRadius);
    }

    public void Shake()
    {
        GetComponent<Animator>().SetTrigger("shake");
    }

    public void StopShake()
    {
        GetComponent<Animator>().SetTrigger("stopShake");
    }
}
