/*
 * Gives the paths of the hexagon and piece board JSON files. In the Tutorial scene these are the
 * shipped tutorial files; in any other scene each mode has its own file in persistent storage.
 * Constants.mode is read on every call, so a path follows the mode that is current at that moment.
 */
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;

public class JsonHandler : MonoBehaviour
{
    public static JsonHandler instance;

    private void Awake()
    {
        if (instance != null && instance != this)
        {
            Destroy(gameObject);
            return;
        }
        else
        {
            DontDestroyOnLoad(gameObject);
            instance = this;
        }
    }

    public string GetHexagonPath()
    {
        if (SceneManager.GetActiveScene().name == "Tutorial")
        {
            return Path.Combine(Application.streamingAssetsPath, "tutorialHexagons.json");
        }
        return GetBoardPath("hexagons");
    }

    public string GetPiecesPath()
    {
        if (SceneManager.GetActiveScene().name == "Tutorial")
        {
            return Path.Combine(Application.streamingAssetsPath, "tutorialPieces.json");
        }
        return GetBoardPath("pieces");
    }

    //the board of each mode starts as a copy of the shipped empty board
    private string GetBoardPath(string board)
    {
        // For board "pieces" and mode 1, this gives pieces1.json under persistentDataPath.
        string path = Path.Combine(Application.persistentDataPath, board + Constants.mode + ".json");
        if (!File.Exists(path))
        {
            // CreateDirectory does nothing if the folder already exists. File.Copy throws if the
            // shipped board file is missing.
            Directory.CreateDirectory(Application.persistentDataPath);
            File.Copy(Path.Combine(Application.streamingAssetsPath, board + ".json"), path);
        }
        return path;
    }
}
