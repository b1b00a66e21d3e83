/*
 * Keeps a Text's color on the current theme: uiCup for an object named "txt level", uiText
 * otherwise. Start sets it and OnEnable reapplies it when the object is shown again. Update polls
 * Constants.theme each frame, so a theme switch shows at once.
 */
using UnityEngine;
using UnityEngine.UI;

public class ColorText : MonoBehaviour
{
    /// <summary>
    /// When set, the color stays on theme 0's text color and Update and OnEnable do nothing.
    /// </summary>
    public bool notTochange;
    // Start is called before the first frame update
    void Start()
    {
        if (notTochange)
        {
            gameObject.GetComponent<Text>().color = Constants.uiText[0];
        }
        else
        {
            if (gameObject.name == "txt level")
            {
                gameObject.GetComponent<Text>().color = Constants.uiCup[Constants.theme];
            }
            else
            {
                gameObject.GetComponent<Text>().color = Constants.uiText[Constants.theme];
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (notTochange)
        {
            return;
        }
        if (gameObject.name == "txt level")
        {
            // Compared first, so the color is only written when the theme has changed.
            if (gameObject.GetComponent<Text>().color != Constants.uiCup[Constants.theme])
            {
                gameObject.GetComponent<Text>().color = Constants.uiCup[Constants.theme];
            }
        }
        else
        {
            if (gameObject.GetComponent<Text>().color != Constants.uiText[Constants.theme])
            {
                gameObject.GetComponent<Text>().color = Constants.uiText[Constants.theme];
            }
        }
    }

    private void OnEnable()
    {
        if (notTochange)
        {
            return;
        }
        if (gameObject.name == "txt level")
        {
            gameObject.GetComponent<Text>().color = Constants.uiCup[Constants.theme];
        }
        else
        {
            gameObject.GetComponent<Text>().color = Constants.uiText[Constants.theme];
        }
    }
}
