// Stand-in for the Play Games sign-in service (GooglePlayGames.PlayGamesPlatform): signing in always
// succeeds; reported progress and scores are recorded here (best score per board) and the two UI
// calls print what is recorded. Nothing reaches a server.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform, ILocalUser
    {
        readonly Dictionary<string, double> progress = new Dictionary<string, double>();
        readonly Dictionary<string, long> bestScores = new Dictionary<string, long>();

        public static void Activate() { Social.Active = new PlayGamesPlatform(); }

        public ILocalUser localUser { get { return this; } }
        public bool authenticated { get; private set; }

        public void Authenticate(Action<bool> callback)
        {
            // Signs in at once and always reports success, whereas the Play Games plugin asks the
            // service and can fail.
            authenticated = true;
            Console.WriteLine("play games: signed in");
            callback(true);
        }

        public void LoadAchievements(Action<IAchievement[]> callback)
        {
            callback(progress.Select(p => (IAchievement)new Achievement(p.Key, p.Value)).ToArray());
        }

        public void ReportProgress(string achievementID, double percent, Action<bool> callback)
        {
            progress[achievementID] = percent;
            callback(true);
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            long best;
            if (!bestScores.TryGetValue(board, out best) || score > best) bestScores[board] = score;
            callback(true);
        }

        public void ShowAchievementsUI()
        {
            // Prints the recorded IDs instead of opening the achievements screen.
            Console.WriteLine("play games: achievements: " + string.Join(", ", progress.Keys.OrderBy(k => k)));
        }

        public void ShowLeaderboardUI(string board)
        {
            long best;
            Console.WriteLine("play games: leaderboard " + board + ": " + (bestScores.TryGetValue(board, out best) ? best.ToString() : "no score"));
        }

        class Achievement : IAchievement
        {
            public Achievement(string id, double percent) { this.id = id; percentCompleted = percent; }
            public string id { get; private set; }
            public double percentCompleted { get; private set; }
        }
    }
}
