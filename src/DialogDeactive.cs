/*
 * Sits on a dialog and switches the dialog's listed buttons on or off. It also plays the disappear
 * animation and asks whichever dialog manager sits above it to close every dialog.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DialogDeactive : MonoBehaviour
{
    public List<Button> buttons;

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void DeactiveButtons()
    {
        foreach (Button b in buttons)
        {
            // Disabling the Button component stops it reacting to clicks.
            b.enabled = false;
        }
    }

    public void ActiveButtons()
    {
        foreach (Button b in buttons)
        {
            b.enabled = true;
        }
    }

    public void DeactiveDialog()
    {
        // DialogsLevel is checked first, so a dialog under both managers reports to DialogsLevel.
        if (GetComponentInParent<DialogsLevel>())
        {
            DialogsLevel.instance.SendMessage("DeactiveAllDialogs");
        }
        else if (GetComponentInParent<AllDialogs>())
        {
            AllDialogs.instance.SendMessage("DeactiveAllDialogs");
        }
    }

    public void Disappear()
    {
        DeactiveButtons();
        GetComponent<Animator>().SetTrigger("disappear");
    }

    private void OnDisable()
    {
        // Hiding the tip dialog inside the Game scene turns the game canvas's forceReload object
        // back on.
        if (gameObject.name == "Dialog Tip")
        {
            if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "Game")
            {
                GameCanvas.instance.forceReload.SetActive(true);
            }
        }
    }
}
