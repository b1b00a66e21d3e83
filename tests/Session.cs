// Starts the player on a fresh engine and its own data folder, as a new install of the game would.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class Session
{
    public readonly string DataPath;
    public GamePlayer Player;

    public Session()
    {
        DataPath = Path.Combine(Path.GetTempPath(), "hexa-tests", Guid.NewGuid().ToString("N"));
        Constants.mode = 0;
        Launch();
    }

    // Launches the game again on the same data, as the app started anew.
    public void Launch()
    {
        Player?.Quit();
        Constants.mode = 0;
        GameSettings.tunichRules = false;
        GameSettings.tutorialVersion = 0;
        GameSettings.fastExplosion = false;
        UnityEngine.Random.InitState(7);
        Player = new GamePlayer(DataPath);
    }

    public string Do(params string[] commands)
    {
        string output = string.Empty;
        foreach (string command in commands)
        {
            output += Player.Do(command);
        }
        return output;
    }

    public string Scene => Engine.ActiveScene;

    // Stores the board of a mode where and how the game saves it (hexagons{mode}.json, pieces{mode}.json).
    public void SaveBoard(int mode, HexagonContainer hexagons, PieceContainer pieces)
    {
        File.WriteAllText(Path.Combine(DataPath, "hexagons" + mode + ".json"), JsonUtility.ToJson(hexagons));
        File.WriteAllText(Path.Combine(DataPath, "pieces" + mode + ".json"), JsonUtility.ToJson(pieces));
    }

    // Plays the tutorial's first launch away: the next launch opens Main.
    public static Session PastTutorial()
    {
        Session s = new Session();
        s.Launch();
        return s;
    }

    public static T Find<T>(string name) where T : Component
    {
        return GameObject.Find(name).GetComponent<T>();
    }
}
