/*
 * Keeps the camera background on the current theme's color and, in the Game and Tutorial scenes,
 * fits the orthographic view to the screen ratio reported by AspectHandler. Awake applies both
 * once. Update then polls Constants.theme each frame, so a theme switch recolors the background
 * without other code calling in.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class CameraSetting : MonoBehaviour
{
    private Camera main;

    private void Awake()
	{
        main = gameObject.GetComponent<Camera>();
        main.backgroundColor = Constants.bgColor[Constants.theme];
        // Other scenes keep the camera size and position set in the scene.
        if (SceneManager.GetActiveScene().name == "Game" || SceneManager.GetActiveScene().name == "Tutorial")
        {
            SetPositionAtStart();
        }
    }

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        if (main.backgroundColor != Constants.bgColor[Constants.theme])
        {
            main.backgroundColor = Constants.bgColor[Constants.theme];
        }
    }

    public void SetPositionAtStart()
    {
        // Only these five ratio strings are handled, and any other leaves size and position
        // untouched. Orthographic size is half the view height, so 333.5 shows 667 world units
        // vertically.
        if (AspectHandler.instance.GetRatio() == "9:16")
        {
            main.orthographicSize = 333.5f;
            gameObject.transform.position = new Vector3(0, 0, -100);
        }
        else if (AspectHandler.instance.GetRatio() == "10:16")
        {
            main.orthographicSize = 330f;
            gameObject.transform.position = new Vector3(0, 0, -100);
        }
        else if (AspectHandler.instance.GetRatio() == "3:4")
        {
            main.orthographicSize = 270f;
            gameObject.transform.position = new Vector3(0, -15, -100);
        }
        else if (AspectHandler.instance.GetRatio() == "2:3")
        {
            main.orthographicSize = 315f;
            gameObject.transform.position = new Vector3(0, 0, -100);
        }
        else if (AspectHandler.instance.GetRatio() == "3:5")
        {
            main.orthographicSize = 330f;
            gameObject.transform.position = new Vector3(0, 0, -100);
        }
    }

    public void ChangeX()
    {
        // Toggles x between 0 and 1000, moving the view away and back. Any x other than exactly
        // 1000 goes to 1000.
        if (gameObject.transform.position.x == 1000f)
        {
            Vector3 vector = gameObject.transform.position;
            vector.x = 0f;
            gameObject.transform.position = vector;
        }
        else
        {
            Vector3 vector = gameObject.transform.position;
            vector.x = 1000f;
            gameObject.transform.position = vector;
        }
    }
}
