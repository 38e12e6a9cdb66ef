// Stand-in for Stan's Assets iOS Native Game Center API (GameCenterManager, GK_*, ISN_*): the local player of Unity's Social, scores and achievements in the Social stand-in's files; UI and popups go to the log.
using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;

public partial class GameCenterManager
{
    public static event Action<ISN_Result> OnAuthFinished;
    public static event Action<GK_LeaderboardResult> OnScoreSubmitted;

    public static void Init()
    {
        Social.localUser.Authenticate(ok => OnAuthFinished?.Invoke(new ISN_Result(ok ? null : new ISN_Error("Authentication failed"))));
    }
    public static void ShowAchievements() { SocialFiles.Show("achievements", SocialFiles.Achievements()); }
    public static void ShowLeaderboard(string leaderboardId) { SocialFiles.ShowBoard(leaderboardId); }
    public static void ShowLeaderboards() { SocialFiles.ShowBoard(null); }

    public static void ReportScore(long score, string leaderboardId, long context)
    {
        bool ok = Social.localUser.authenticated && SocialFiles.AddScore(leaderboardId, score);
        var result = new GK_LeaderboardResult(new GK_Leaderboard(leaderboardId), ok ? null : new ISN_Error("Player not authenticated"));
        SocialFiles.Later(() => OnScoreSubmitted?.Invoke(result));
    }

    public static float GetAchievementProgress(string id) { return (float)SocialFiles.GetAchievement(id).percent; }
    public static void SubmitAchievement(float percent, string achievementId) { if (Social.localUser.authenticated) SocialFiles.SetPercent(achievementId, percent); }
    public static void ShowGmaeKitNotification(string title, string message) { Debug.Log("[GameKit notification] " + title + ": " + message); }
}

public partial class IOSNativePopUpManager
{
    public static void showMessage(string title, string message) { Debug.Log("[iOS popup] " + title + ": " + message); }
}

public partial class ISN_Error
{
    public string Description;
    public ISN_Error(string description) { Description = description; }
    public override string ToString() { return Description; }
}

public partial class ISN_Result
{
    public ISN_Error Error;
    public ISN_Result(ISN_Error error) { Error = error; }
    public bool IsSucceeded { get { return Error == null; } }
}

public partial class GK_LeaderboardResult : ISN_Result
{
    public GK_Leaderboard Leaderboard;
    public GK_LeaderboardResult(GK_Leaderboard leaderboard, ISN_Error error) : base(error) { Leaderboard = leaderboard; }
}

public enum GK_TimeSpan { ALL_TIME }
public enum GK_CollectionType { GLOBAL }

public partial class GK_Leaderboard
{
    public string Id;
    public GK_Leaderboard(string id) { Id = id; }
    // Only all-time, global scores are kept; null when the player has no score on this board.
    public GK_Score GetCurrentPlayerScore(GK_TimeSpan timeSpan, GK_CollectionType collection)
    {
        long s; int r;
        return SocialFiles.Best(Id, out s, out r) ? new GK_Score { LongScore = s, Rank = r } : null;
    }
}

public partial class GK_Score
{
    public long LongScore;
    public int Rank;
}
