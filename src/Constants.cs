/*
 * Holds shared static settings and colors read and written across scenes, such as the current
 * theme (0 or 1) and difficulty mode (0 to 2). Color lists are indexed by Constants.theme, so most
 * hold one entry per theme.
 */
using System.Collections.Generic;
using UnityEngine;

public class Constants
{
    /// <summary>
    /// Takes 0 to 255 channel values and scales them to Unity's 0 to 1 range, so 255 becomes 1 and
    /// 90 about 0.353. Alpha stays at its default of 1.
    /// </summary>
    private static Color GetColor(float r, float g, float b)
    {
        return new Color(r / 255f, g / 255f, b / 255f);
    }

    //Debug
    public static bool resetAtStar = false,
                        debug = false;

    /// <summary>
    /// When true, DialogsLevel treats Medium and Hard as unlocked regardless of saved state.
    /// </summary>
    public static bool unlocklevels = false;

    //App
    public static int pointsToRate = 150,
                        theme = 0, mode = 0;

    public static List<int> limits = new List<int>() { 25, 50 };
    public static float timePieceArrive = 0.3f,
                        delay = 0.1f;

    //GamePlay
    public static List<Color> bgColor = new List<Color>() { GetColor(248, 243, 234), GetColor(56, 9, 47) };

    public static List<Color> gpBestScoreColor = new List<Color>() { GetColor(17, 150, 211), GetColor(47, 216, 199) };
    public static List<Color> gpCurrentScoreColor = new List<Color>() { GetColor(144, 129, 107), GetColor(250, 235, 209) };
    public static List<Color> gpHexagonColor = new List<Color>() { GetColor(235, 223, 204) };
    public static List<Color> gpHexaSelectionWrong = new List<Color>() { GetColor(236, 224, 204), GetColor(108, 31, 93) };

    //UI
    public static List<Color> uiText = new List<Color>() { GetColor(90, 83, 71), GetColor(255, 255, 255) };
    public static List<Color> uiDiamonds = new List<Color>() { GetColor(161, 16, 209), GetColor(255, 70, 171) };
    public static List<Color> uiCup = new List<Color>() { GetColor(17, 150, 212), GetColor(47, 216, 199) };

    public static List<Color> uiLabelModeON = new List<Color>() { Color.white, Color.white };
    public static List<Color> uiLabelModeOFF = new List<Color>() { GetColor(90, 83, 71), Color.white };

    //InGameFullScreenAd
    public enum placementIndex
    {
        GAME_OVER,
        NEW_GAME,
        BACK_MAIN,
        RESUME,
        IN_GAME
    }

    /// <summary>
    /// Kept in the same order as placementIndex, so an enum value cast to int gives its label:
    /// RESUME is 3 and maps to "resume".
    /// </summary>
    public static List<string> placementsInterstitial = new List<string>() { "game over", "new game", "back to main", "resume", "in game" };
    public static float timerFSInGame = 120;

    //GameAnalytics
    public static string GA_diamonds = "diamonds";
    public static string GA_boost = "boost";
    public static string GA_reward = "reward";
    public static string GA_purchase = "purchase";
    public static string GA_life = "life";
}
