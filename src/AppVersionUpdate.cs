using UnityEngine;
using UnityEngine.UI;

public class AppVersionUpdate : MonoBehaviour
{

    Text text;

    // Use this for initialization
    void Awake()
    {
        text = GetComponent<Text>();
        text.text = Application.productName + " " +  Application.version;
    }

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }
}
