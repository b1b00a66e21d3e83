using UnityEngine;
using UnityEngine.UI;

public class DiamondColor : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        gameObject.GetComponent<Image>().color = Constants.uiDiamonds[Constants.theme];
    }

    private void OnEnable()
    {
        gameObject.GetComponent<Image>().color = Constants.uiDiamonds[Constants.theme];
    }
}
