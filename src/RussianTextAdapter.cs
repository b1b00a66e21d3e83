/*
 * On Awake, replaces the attached Text's font with the Russian font when AspectHandler reports
 * Russian; objects without Text are left unchanged.
 */
using UnityEngine;
using UnityEngine.UI;


public class RussianTextAdapter : MonoBehaviour
{
    //Text
    void Awake()
    {
        if (GetComponent<Text>())
        {
            ChangeFontIfRussian();
        }
    }

    void ChangeFontIfRussian()
    {
        if (AspectHandler.instance.isRussian)
        {
            GetComponent<Text>().font = AspectHandler.instance.russianFont;
        }
    }
}
