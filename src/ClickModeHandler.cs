/*
 * Drives one difficulty button, chosen by the GameObject's name: Easy is mode 0, Medium 1, Hard 2.
 * Start decides whether to show the lock overlay. It unlocks a level through DialogsLevel when the
 * stored best score of the mode below reaches that level's threshold. A tap then either selects
 * the mode on the parent ModeSelectorHandler or asks DialogsLevel to show the locked dialog.
 * DialogsLevel.instance must already exist.
 */
using UnityEngine;

public class ClickModeHandler : MonoBehaviour
{
    /// <summary>
    /// Overwritten in Start for the three known names, and any other name keeps the inspector
    /// value.
    /// </summary>
    [SerializeField]
    private int mode;
    public GameObject locked;

	// Start is called before the first frame update
	void Start()
    {
        if (gameObject.name == "Easy")
        {
            mode = 0;
            locked.SetActive(false);
        }
        else if (gameObject.name == "Medium")
        {
            mode = 1;
            if (DialogsLevel.instance.IsUnlockedMedium == 0)
            {
                // The stored mode 0 best decides Medium. Example: a best of 620 against a
                // threshold of 500 unlocks Medium here and persists the flag, so the lock stays
                // off on later visits.
                int bestScore = SecurePlayerPrefs.GetInt("_bs0", "901074!bestScore0");
                Debug.Log("GET BEST SCORE ESASY = " + bestScore);
                Debug.Log("SCORE TO MEDIUM = " + DialogsLevel.instance.ScoreToMedium);
                if (bestScore >= DialogsLevel.instance.ScoreToMedium)
                {
                    // SendMessage runs SetUnlocked synchronously, so IsUnlockedMedium is already 1
                    // when OnMouseDown reads it.
                    DialogsLevel.instance.SendMessage("SetUnlocked", true);
                    locked.SetActive(false);
                }
                else
                {
                    locked.SetActive(true);
                }
            }
            else
            {
                locked.SetActive(false);
            }
        }
        else if (gameObject.name == "Hard")
        {
            mode = 2;
            if (DialogsLevel.instance.IsUnlockedHard == 0)
            {
                int bestScore = SecurePlayerPrefs.GetInt("_bs1", "901074!bestScore1");
                Debug.Log("GET BEST SCORE MEDIUM = " + bestScore);
                Debug.Log("SCORE TO HARD = " + DialogsLevel.instance.ScoreToHard);
                if (bestScore >= DialogsLevel.instance.ScoreToHard)
                {
                    DialogsLevel.instance.SendMessage("SetUnlocked", false);
                    locked.SetActive(false);
                }
                else
                {
                    locked.SetActive(true);
                }
            }
            else
            {
                locked.SetActive(false);
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
    }

    private void OnMouseDown()
    {
        // Taps are ignored while AspectHandler blocks touch.
        if (!AspectHandler.instance.canTouch)
            return;

        if (mode == 0)
        {
            gameObject.GetComponentInParent<ModeSelectorHandler>().gameObject.SendMessage("SelectMode", mode);
        }
        else if (mode == 1)
        {
            // The lock is read live from DialogsLevel rather than from the overlay, so an unlock
            // made elsewhere lets the tap through.
            if (DialogsLevel.instance.IsUnlockedMedium == 0)
            {
                DialogsLevel.instance.SendMessage("ShowLockedMedium");
            }
            else
            {
                gameObject.GetComponentInParent<ModeSelectorHandler>().gameObject.SendMessage("SelectMode", mode);
            }
        }
        else if (mode == 2)
        {
            if (DialogsLevel.instance.IsUnlockedHard == 0)
            {
                DialogsLevel.instance.SendMessage("ShowLockedHard");
            }
            else
            {
                gameObject.GetComponentInParent<ModeSelectorHandler>().gameObject.SendMessage("SelectMode", mode);
            }
        }
    }
}
