// Stand-in for Unity's Social API (UnityEngine.Social, UnityEngine.SocialPlatforms). Game Center is a
// sign-in service: not rebuilt. The player is not signed in unless the host or a test sets
// Social.SignInAccepted; once signed in, reported scores and progress are kept, and the boards show
// them in the log.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
    public interface IAchievement
    {
        string id { get; }

        double percentCompleted { get; }
    }

    public interface IAchievementDescription
    {
        string id { get; }

        string title { get; }
    }

    public interface ILocalUser
    {
        bool authenticated { get; }

        void Authenticate(Action<bool> callback);

        void LoadFriends(Action<bool> callback);
    }
}

namespace UnityEngine
{
    public static class Social
    {
        /// <summary>Set by the host or a test: whether the sign-in service lets the player in.</summary>
        public static bool SignInAccepted;

        /// <summary>Scores reported per leaderboard, in order.</summary>
        public static readonly Dictionary<string, List<long>> Scores = new Dictionary<string, List<long>>();

        private static readonly Dictionary<string, double> progress = new Dictionary<string, double>();
        private static readonly LocalUser user = new LocalUser();

        public static ILocalUser localUser => user;

        internal static void Reset()
        {
            SignInAccepted = false;
            user.authenticated = false;
            Scores.Clear();
            progress.Clear();
        }

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            if (user.authenticated)
            {
                if (!Scores.ContainsKey(board)) Scores[board] = new List<long>();
                Scores[board].Add(score);
            }
            Debug.Log("GameCenter ReportScore " + board + " " + score + (user.authenticated ? "" : " (not signed in)"));
            callback?.Invoke(user.authenticated);
        }

        public static void ReportProgress(string achievementID, double percent, Action<bool> callback)
        {
            if (user.authenticated) progress[achievementID] = percent;
            callback?.Invoke(user.authenticated);
        }

        public static void ShowLeaderboardUI()
        {
            Debug.Log("GameCenter leaderboards: " + string.Join(", ", Scores.Select(s => s.Key + " " + s.Value.Max())));
        }

        public static void ShowAchievementsUI()
        {
            Debug.Log("GameCenter achievements: " + string.Join(", ", progress.Select(p => p.Key + " " + p.Value + "%")));
        }

        public static void LoadAchievements(Action<IAchievement[]> callback)
        {
            callback?.Invoke(progress.Select(p => (IAchievement)new Achievement(p.Key, p.Value)).ToArray());
        }

        /// <summary>Descriptions are set up in the store's console, of which there is none here.</summary>
        public static void LoadAchievementDescriptions(Action<IAchievementDescription[]> callback)
        {
            callback?.Invoke(new IAchievementDescription[0]);
        }

        private class LocalUser : ILocalUser
        {
            public bool authenticated { get; set; }

            public void Authenticate(Action<bool> callback)
            {
                authenticated = SignInAccepted;
                Debug.Log("GameCenter Authenticate " + (authenticated ? "signed in" : "not signed in"));
                callback?.Invoke(authenticated);
            }

            /// <summary>No friends list comes from the service here: the load fails when not signed in.</summary>
            public void LoadFriends(Action<bool> callback)
            {
                callback?.Invoke(authenticated);
            }
        }

        private class Achievement : IAchievement
        {
            public Achievement(string id, double percent)
            {
                this.id = id;
                percentCompleted = percent;
            }

            public string id { get; }

            public double percentCompleted { get; }
        }
    }
}
