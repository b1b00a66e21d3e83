// Stand-in for the AppsFlyer SDK: keeps and logs the rich events it is sent, with their values.
using System.Collections.Generic;
using UnityEngine;

public static class AppsFlyer
{
    public static List<string> Events = new List<string>();

    static AppsFlyer()
    {
        Engine.OnReset += () => Events.Clear();
    }

    public static void trackRichEvent(string eventName, Dictionary<string, string> eventValues)
    {
        List<string> pairs = new List<string>();
        foreach (KeyValuePair<string, string> value in eventValues)
        {
            pairs.Add(value.Key + "=" + value.Value);
        }
        string line = eventName + " " + string.Join(" ", pairs);
        Events.Add(line);
        Debug.Log("AppsFlyer: " + line);
    }
}
