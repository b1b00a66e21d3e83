using UnityEngine;
using UnityEngine.SceneManagement;

public class Bomb : MonoBehaviour
{

    public Bomb()
    {
    }

    private void madePulse()
    {
        if (SceneManager.GetActiveScene().name == "Tutorial")
        {
            return;
        }
        gameObject.GetComponent<Animator>().SetTrigger("pulse");
    }

}
