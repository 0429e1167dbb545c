// Stand-in for Unity's Social API with Game Center (sign-in service): the local player signs in through
// the callback; scores and achievement progress are recorded and printed; the UIs print that they opened.
using System;
using System.Collections.Generic;

namespace UnityEngine.SocialPlatforms
{
    public enum TimeScope { AllTime }

    public interface ILocalUser
    {
        bool authenticated { get; }
        void Authenticate(Action<bool> callback);
    }

    public class LocalUser : ILocalUser
    {
        public bool authenticated { get; private set; }
        public void Authenticate(Action<bool> callback)
        {
            // Sign-in always succeeds and the callback runs before Authenticate returns, whereas
            // Unity's Game Center sign-in answers later and can report false.
            authenticated = true;
            Engine.Print("[gamecenter] signed in");
            callback(true);
        }
    }
}

namespace UnityEngine.SocialPlatforms.GameCenter
{
    public class GameCenterPlatform
    {
        public static void ShowLeaderboardUI(string leaderboardID, TimeScope timeScope)
        {
            Engine.Print("[gamecenter] leaderboard " + leaderboardID + " (" + timeScope + ")");
        }
    }
}

namespace UnityEngine
{
    public static class Social
    {
        public static SocialPlatforms.ILocalUser localUser { get; internal set; } = new SocialPlatforms.LocalUser();
        public static readonly List<string> reports = new List<string>();

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            reports.Add("score " + board + " " + score);
            Engine.Print("[gamecenter] score " + score + " on " + board);
            // The callback always gets true at once, even for an unknown board.
            callback(true);
        }

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            reports.Add("progress " + achievementID + " " + progress);
            Engine.Print("[gamecenter] achievement " + achievementID + " at " + progress + "%");
            callback(true);
        }

        public static void ShowAchievementsUI() { Engine.Print("[gamecenter] achievements"); }
    }

    internal static partial class Stand
    {
        static void ResetSocial() { Social.localUser = new SocialPlatforms.LocalUser(); Social.reports.Clear(); }
    }
}
