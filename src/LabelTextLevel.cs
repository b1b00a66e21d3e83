/*
 * Shows the localized text chosen by level and checks it again every frame, so the label changes
 * when the language changes while it is enabled.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using I2.Loc;

public class LabelTextLevel : MonoBehaviour
{
    public int level;
    public List<LocalizedString> texts;

    private Text text;

    void OnEnable()
    {
        text = GetComponent<Text>();
        text.text = texts[level];
    }

    void Update()
    {
        string current = texts[level];
        if (text.text != current)
        {
            text.text = current;
        }
    }
}
