// Stand-in for Unity's Social API (UnityEngine.Social, UnityEngine.SocialPlatforms): a local player whose scores and achievements live in files.
using System;
using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.Impl;

namespace UnityEngine
{
    public static partial class Social
    {
        static ISocialPlatform active;
        static Social() { EngineLoop.Resetting += () => active = null; }
        public static ISocialPlatform Active { get { return active ?? (active = new Local()); } set { active = value; } }
        public static ILocalUser localUser { get { return Active.localUser; } }
        public static void ReportProgress(string achievementID, double progress, Action<bool> callback) { Active.ReportProgress(achievementID, progress, callback); }
        public static void ReportScore(long score, string board, Action<bool> callback) { Active.ReportScore(score, board, callback); }
        public static void ShowAchievementsUI() { Active.ShowAchievementsUI(); }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface IUserProfile { string id { get; } }
    public interface ILocalUser : IUserProfile { bool authenticated { get; } void Authenticate(Action<bool> callback); }
    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
        void ReportProgress(string achievementID, double progress, Action<bool> callback);
        void ReportScore(long score, string board, Action<bool> callback);
        void ShowAchievementsUI();
    }

    // The platform of the editor: Social.Active until another platform is activated.
    public partial class Local : ISocialPlatform
    {
        readonly LocalUser user;
        public Local() : this(new LocalUser()) { }
        protected Local(LocalUser u) { user = u; }
        public ILocalUser localUser { get { return user; } }
        public void ReportProgress(string achievementID, double progress, Action<bool> callback) { SocialFiles.Reply(callback, user.authenticated && SocialFiles.SetPercent(achievementID, progress)); }
        public void ReportScore(long score, string board, Action<bool> callback) { SocialFiles.Reply(callback, user.authenticated && SocialFiles.AddScore(board, score)); }
        public void ShowAchievementsUI() { SocialFiles.Show("achievements", SocialFiles.Achievements()); }
    }
}

namespace UnityEngine.SocialPlatforms.Impl
{
    // Sign-in always succeeds (a frame later, as with a real service) as the player GAME_PLAYER_ID names.
    public partial class LocalUser : ILocalUser
    {
        bool signedIn;
        public string id { get { return signedIn ? SocialFiles.PlayerId : "0"; } }
        public bool authenticated { get { return signedIn; } }
        public void Authenticate(Action<bool> callback) { SocialFiles.Later(() => { signedIn = true; callback?.Invoke(true); }); }
        internal void SignOut() { signedIn = false; }
    }
}

namespace UnityEngine.SocialPlatforms.GameCenter
{
}
