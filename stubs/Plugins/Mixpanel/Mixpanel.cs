// Stand-in for the Mixpanel SDK: keeps and logs the events it is sent, with their properties.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public static class Mixpanel
{
    public static List<string> Events = new List<string>();

    static Mixpanel()
    {
        Engine.OnReset += () => Events.Clear();
    }

    /// <summary>
    /// Unlike the Mixpanel SDK, which sends events to its servers, this stub only lists and logs
    /// them.
    /// </summary>
    static void Record(string line)
    {
        Events.Add(line);
        Debug.Log("Mixpanel: " + line);
    }

    public static void Track(string eventName)
    {
        Record(eventName);
    }

    public static void Track(string eventName, Dictionary<string, object> properties)
    {
        List<string> pairs = new List<string>();
        foreach (KeyValuePair<string, object> property in properties)
        {
            pairs.Add(property.Key + "=" + Convert.ToString(property.Value, CultureInfo.InvariantCulture));
        }
        Record(eventName + " " + string.Join(" ", pairs));
    }
}
