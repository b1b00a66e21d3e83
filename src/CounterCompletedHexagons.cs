/*
 * Counts completed hexagons of one color and of mixed colors per difficulty mode and keeps a
 * running diamond total from them. The counters persist under keys suffixed with Constants.mode,
 * so the mode must be set before Awake runs.
 */
using UnityEngine;

public class CounterCompletedHexagons : MonoBehaviour
{
    public static CounterCompletedHexagons instance;
    private int sameColorCounter,
                mixColorCounter,
                valueSame,
                valueMix,
                totalDiamondsEarned;

    private void Awake()
    {
        instance = this;
        valueSame = 25;
        valueMix = 0;
        sameColorCounter = SecurePlayerPrefs.GetInt("hxSame" + Constants.mode.ToString(), "03!sm" + Constants.mode.ToString());
        mixColorCounter = SecurePlayerPrefs.GetInt("hxMix" + Constants.mode.ToString(), "30!mx" + Constants.mode.ToString());
        // Each same-color hexagon is worth 25 and a mixed one 0, so 4 same and 3 mixed give 100.
        totalDiamondsEarned = (sameColorCounter * valueSame) + (mixColorCounter * valueMix);
    }

    public int TotalDiamondsEarned
    {
        get
        {
            return totalDiamondsEarned;
        }
    }

    /// <summary>
    /// Only changes memory, and nothing is written until Save.
    /// </summary>
    private void AddCount(bool same)
    {
        if (same)
        {
            sameColorCounter++;
            totalDiamondsEarned = totalDiamondsEarned + valueSame;
        }
        else
        {
            mixColorCounter++;
            totalDiamondsEarned = totalDiamondsEarned + valueMix;
        }
    }

    private void Reset()
    {
        sameColorCounter = 0;
        mixColorCounter = 0;
        totalDiamondsEarned = 0;
        Save();
    }

    /// <summary>
    /// The total is not stored; Awake rebuilds it from the two counters.
    /// </summary>
    private void Save()
    {
        SecurePlayerPrefs.SetInt("hxSame" + Constants.mode.ToString(), sameColorCounter, "03!sm" + Constants.mode.ToString());
        SecurePlayerPrefs.SetInt("hxMix" + Constants.mode.ToString(), mixColorCounter, "30!mx" + Constants.mode.ToString());
    }
}
