/*
 * Tints the Image with the theme's text color once, at Start only.
 */
using UnityEngine;
using UnityEngine.UI;
public class ColorOBMENOLogo : MonoBehaviour
{
    void Start()
    {
        gameObject.GetComponent<Image>().color = Constants.uiText[Constants.theme];
    }

    private void Update()
    {

    }
}
