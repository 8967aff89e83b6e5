// Stand-in for the sign-in and leaderboard service (UnityEngine.Social, UnityEngine.SocialPlatforms),
// a plain stand-in: sign-in succeeds, reported scores are kept and the leaderboard UI prints them.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        bool authenticated { get; }
        void Authenticate(Action<bool> callback);
    }
}

namespace UnityEngine
{
    public static class Social
    {
        class LocalUser : ILocalUser
        {
            public bool authenticated { get; set; }
            public void Authenticate(Action<bool> callback)
            {
                authenticated = true;
                callback?.Invoke(true);
            }
        }

        static readonly Dictionary<string, long> scores = new Dictionary<string, long>();
        static LocalUser user = new LocalUser();
        public static ILocalUser localUser => user;

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            scores[board] = score;
            callback?.Invoke(true);
        }

        public static void ShowLeaderboardUI() =>
            Host.Record("leaderboard " + string.Join(", ", scores.Select(s => s.Key + " " + s.Value)));

        /// <summary>Host-facing: signed out, no scores.</summary>
        public static void Reset()
        {
            user = new LocalUser();
            scores.Clear();
        }
    }
}
