/*
 * Fires the Animator's pulse trigger when madePulse is called, except in the Tutorial scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Bomb : MonoBehaviour
{

    private void madePulse()
    {
        if (SceneManager.GetActiveScene().name == "Tutorial")
        {
            return;
        }
        gameObject.GetComponent<Animator>().SetTrigger("pulse");
    }

}
