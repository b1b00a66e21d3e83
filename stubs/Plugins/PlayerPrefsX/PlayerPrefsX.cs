// Stand-in for PlayerPrefsX: bools and Vector3s kept in PlayerPrefs (a bool as int 0/1, a Vector3 as three floats).
using UnityEngine;

public static class PlayerPrefsX
{
    public static bool GetBool(string name, bool defaultValue)
    {
        return PlayerPrefs.GetInt(name, defaultValue ? 1 : 0) == 1;
    }

    public static void SetBool(string name, bool value)
    {
        PlayerPrefs.SetInt(name, value ? 1 : 0);
    }

    public static Vector3 GetVector3(string key, Vector3 defaultValue)
    {
        if (!PlayerPrefs.HasKey(key + "_x"))
        {
            return defaultValue;
        }
        return new Vector3(PlayerPrefs.GetFloat(key + "_x"), PlayerPrefs.GetFloat(key + "_y"), PlayerPrefs.GetFloat(key + "_z"));
    }

    public static void SetVector3(string key, Vector3 vector)
    {
        PlayerPrefs.SetFloat(key + "_x", vector.x);
        PlayerPrefs.SetFloat(key + "_y", vector.y);
        PlayerPrefs.SetFloat(key + "_z", vector.z);
    }
}
