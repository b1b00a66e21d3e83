/*
 * Fills a TextMesh with a "+N" label and the theme text color each time its object is enabled, and
 * hides the object again on request.
 */
using UnityEngine;

public class SinglePointAnimationDeactiveHandler : MonoBehaviour {

    GameObject gameController;

    private void OnEnable()
    {
        // The "pt" object takes N from the parent handler's value, which that handler sets before
        // enabling it; other objects show ten times the scoring factor, for example +40 in mode 2.
        if (this.gameObject.name == "pt")
        {
            this.GetComponent<TextMesh>().text = "+" + this.GetComponentInParent<SinglePointAnimationHandler>().value.ToString();

            this.GetComponent<TextMesh>().color = Constants.uiText[Constants.theme];
        }
        else
        {
            if(gameController == null)
            {
                gameController = GameObject.Find("GameController");
            }

            if (GameSettings.tunichRules == true)
            {
                this.GetComponent<TextMesh>().text = "+" + (gameController.GetComponent<GameController>().multiply * 10).ToString();
            }
            else
            {
                if (Constants.mode == 2)
                {
                    this.GetComponent<TextMesh>().text = "+" + ((Constants.mode + 2) * 10).ToString();
                }
                else
                {
                    this.GetComponent<TextMesh>().text = "+" + ((Constants.mode + 1) * 10).ToString();
                }
            }

            this.GetComponent<TextMesh>().color = Constants.uiText[Constants.theme];
        }
    }

    /// <summary>
    /// Turning the object off lets the next activation run OnEnable again.
    /// </summary>
    public void DeactivePoint()
    {
        this.gameObject.SetActive(false);
    }
}
