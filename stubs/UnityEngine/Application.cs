// Stand-in for Unity's Application, SystemLanguage, Time and Debug (log lines go to Player.log in persistentDataPath).
using System;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        public static string persistentDataPath => Engine.DataPath;
        public static string streamingAssetsPath => Engine.StreamingAssetsPath;
        public static bool isEditor => false;
        public static bool isPlaying => true;
        public static string productName => Engine.ProductName;
        public static string version => Engine.Version;
        public static SystemLanguage systemLanguage => Engine.Language;

        public static void OpenURL(string url)
        {
            // No browser is opened; the URL is only recorded and logged.
            Engine.OpenedUrls.Add(url);
            Debug.Log("OpenURL " + url);
        }

        public static void Quit()
        {
            Engine.QuitRequested = true;
        }
    }

    public enum SystemLanguage
    {
        Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English,
        Estonian, Faroese, Finnish, French, German, Greek, Hebrew, Hungarian, Icelandic, Indonesian, Italian,
        Japanese, Korean, Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian,
        Slovak, Slovenian, Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, ChineseSimplified,
        ChineseTraditional, Unknown
    }

    public static class Time
    {
        /// <summary>
        /// Frame time is a fixed 1/60 s, or 0.02 s inside fixed steps, not measured, so 60 Updates
        /// always add up to one second of game time.
        /// </summary>
        public static float deltaTime => Engine.inFixed ? 0.02f : 1f / 60f;
        public static float fixedDeltaTime => 0.02f;
        public static float time => (float)Engine.time;
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Write("", message);
        }

        public static void LogWarning(object message)
        {
            Write("Warning: ", message);
        }

        public static void LogError(object message)
        {
            Engine.Errors.Add(message == null ? "Null" : message.ToString());
            Write("Error: ", message);
        }

        static void Write(string prefix, object message)
        {
            Directory.CreateDirectory(Engine.DataPath);
            File.AppendAllText(Path.Combine(Engine.DataPath, "Player.log"), prefix + (message == null ? "Null" : message.ToString()) + Environment.NewLine);
        }
    }
}
