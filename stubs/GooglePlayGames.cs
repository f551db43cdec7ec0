// Stand-in for the Google Play Games plug-in, a sign-in and leaderboard service that can't be had
// here: its local user signs in at once, and each leaderboard keeps its best score in memory.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform, ILocalUser
    {
        public static bool DebugLogEnabled;
        static PlayGamesPlatform instance;
        static BasicApi.PlayGamesClientConfiguration configuration;
        bool signedIn;
        Dictionary<string, long> best = new Dictionary<string, long>();

        public static void InitializeInstance(BasicApi.PlayGamesClientConfiguration config)
        {
            configuration = config;
        }

        /// <summary>
        /// Makes the one platform of this program run Social.Active.
        /// </summary>
        public static PlayGamesPlatform Activate()
        {
            if (instance == null) instance = new PlayGamesPlatform();
            Social.Active = instance;
            return instance;
        }

        public ILocalUser localUser { get { return this; } }
        public bool authenticated { get { return signedIn; } }

        public void Authenticate(Action<bool> callback)
        {
            signedIn = true;
            if (DebugLogEnabled) Debug.Log("Play Games: signed in, saved games " + (configuration != null && configuration.SavedGames));
            callback(true);
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            long old;
            best.TryGetValue(board, out old);
            best[board] = Math.Max(old, score);
            callback(true);
        }

        public void ShowLeaderboardUI(string board)
        {
            long score;
            best.TryGetValue(board, out score);
            // Here this only logs the stored best score, whereas the plug-in's ShowLeaderboardUI
            // opens the leaderboard screen.
            Debug.Log("Leaderboard " + board + ": best " + score);
        }
    }
}

namespace GooglePlayGames.BasicApi
{
    public class PlayGamesClientConfiguration
    {
        public bool SavedGames;

        public class Builder
        {
            PlayGamesClientConfiguration config = new PlayGamesClientConfiguration();

            public Builder EnableSavedGames()
            {
                config.SavedGames = true;
                return this;
            }

            public PlayGamesClientConfiguration Build()
            {
                return config;
            }
        }
    }
}
