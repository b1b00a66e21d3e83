/*
 * Sets the attached Text to the rate dialog title for the current language, followed by the
 * product name, on Start and on every enable.
 */
using UnityEngine;
using UnityEngine.UI;
public class RateTranslation : MonoBehaviour {
    void Start()
    {
        GetComponent<Text>().text = OBMENORate.instance.dialogTitle[OBMENORate.instance.languageIndex] + " " + Application.productName; 
    }
    void OnEnable()
    {
        GetComponent<Text>().text = OBMENORate.instance.dialogTitle[OBMENORate.instance.languageIndex] + " " + Application.productName; 
    }
}
