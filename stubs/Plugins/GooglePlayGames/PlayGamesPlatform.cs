// Stand-in for Google Play Games' PlayGamesPlatform: Social's platform once activated; a local player signs in, reports are kept and the UI calls print them.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform
    {
        public static bool DebugLogEnabled;

        static PlayGamesPlatform instance;

        // "score <board> <value>" and "achievement <id> <progress>", in the order reported.
        public List<string> Reported = new List<string>();

        PlayGamesLocalUser user = new PlayGamesLocalUser();

        static PlayGamesPlatform()
        {
            Engine.OnReset += () =>
            {
                instance = null;
                DebugLogEnabled = false;
            };
        }

        public static PlayGamesPlatform Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new PlayGamesPlatform();
                }
                return instance;
            }
        }

        public static void Activate()
        {
            Social.Active = Instance;
            Debug.Log("Play Games: activated");
        }

        public ILocalUser localUser
        {
            get { return user; }
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            Report("score " + board + " " + score, callback);
        }

        public void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            Report("achievement " + achievementID + " " + progress.ToString(System.Globalization.CultureInfo.InvariantCulture), callback);
        }

        /// <summary>
        /// Stores the report locally, while the real class sends scores and achievement progress to
        /// Google Play Games.
        /// </summary>
        void Report(string line, Action<bool> callback)
        {
            if (user.authenticated)
            {
                Reported.Add(line);
                Debug.Log("Play Games: reported " + line);
            }
            callback(user.authenticated);
        }

        /// <summary>
        /// Prints the stored scores instead of opening Google's leaderboard screen, as the real
        /// class does.
        /// </summary>
        public void ShowLeaderboardUI()
        {
            Print("Leaderboards", "score ");
        }

        public void ShowAchievementsUI()
        {
            Print("Achievements", "achievement ");
        }

        void Print(string title, string kind)
        {
            List<string> lines = new List<string>();
            lines.Add("Play Games " + title + ":");
            foreach (string line in Reported)
            {
                if (line.StartsWith(kind))
                {
                    lines.Add("  " + line.Substring(kind.Length));
                }
            }
            string text = string.Join("\n", lines);
            Debug.Log(text);
            Console.WriteLine(text);
        }
    }

    public class PlayGamesLocalUser : ILocalUser
    {
        bool signedIn;

        public bool authenticated
        {
            get { return signedIn; }
        }

        /// <summary>
        /// Signs in at once and always succeeds, while the real sign-in runs Google's flow and can
        /// report false.
        /// </summary>
        public void Authenticate(Action<bool> callback)
        {
            signedIn = true;
            Debug.Log("Play Games: signed in");
            callback(true);
        }
    }

    // Compile-only: named by IClientImpl in src/.
    internal interface TokenClient
    {
    }
}
