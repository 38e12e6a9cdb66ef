// Stand-in for Google Play Games plugin for Unity (GooglePlayGames): sign-in as the local player, achievements and leaderboards in the local files of the Social stand-in.
using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.Impl;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;

namespace GooglePlayGames
{
    public partial class PlayGamesPlatform : Local
    {
        static PlayGamesPlatform instance;
        static PlayGamesPlatform() { EngineLoop.Resetting += () => instance = null; }
        public static bool DebugLogEnabled;
        internal readonly PlayGamesClientConfiguration config;
        readonly PlayGamesLocalUser user;
        readonly ISavedGameClient savedGames;

        PlayGamesPlatform(PlayGamesClientConfiguration configuration, PlayGamesLocalUser u) : base(u)
        {
            config = configuration;
            user = u;
            savedGames = new LocalSavedGameClient(this);
        }

        public static PlayGamesPlatform Instance { get { if (instance == null) InitializeInstance(default(PlayGamesClientConfiguration)); return instance; } }
        public static void InitializeInstance(PlayGamesClientConfiguration configuration)
        {
            if (instance != null) { Debug.LogWarning("PlayGamesPlatform already initialized. Ignoring this call."); return; }
            instance = new PlayGamesPlatform(configuration, new PlayGamesLocalUser());
        }
        public static PlayGamesPlatform Activate() { Social.Active = Instance; return instance; }

        public bool IsAuthenticated() { return user.authenticated; }
        public void Authenticate(Action<bool> callback)
        {
            if (DebugLogEnabled) Debug.Log("[Play Games Plugin] Authenticating " + SocialFiles.PlayerId);
            user.Authenticate(callback);
        }
        public void SignOut() { user.SignOut(); }
        public void IncrementAchievement(string achievementID, int steps, Action<bool> callback) { SocialFiles.Reply(callback, IsAuthenticated() && SocialFiles.AddSteps(achievementID, steps)); }
        public void ShowLeaderboardUI() { SocialFiles.ShowBoard(null); }
        public void ShowLeaderboardUI(string leaderboardId) { SocialFiles.ShowBoard(leaderboardId); }
        public ISavedGameClient SavedGame { get { return savedGames; } }
    }

    public partial class PlayGamesLocalUser : LocalUser
    {
        // Empty: the configuration never asks for the email scope.
        public string Email { get { return string.Empty; } }
    }
}

namespace GooglePlayGames.BasicApi
{
    public partial struct PlayGamesClientConfiguration
    {
        internal bool savedGames;

        public partial class Builder
        {
            bool savedGames;
            public Builder EnableSavedGames() { savedGames = true; return this; }
            public PlayGamesClientConfiguration Build() { return new PlayGamesClientConfiguration { savedGames = savedGames }; }
        }
    }
}
