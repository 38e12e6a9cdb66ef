/*
 * Implements AxesSocial on Game Center. Login goes through Social.localUser.Authenticate, while
 * initialization, achievement and leaderboard UI, score reports and achievement progress go
 * through GameCenterManager. Authentication results arrive both through the login callback and
 * through GameCenterManager.OnAuthFinished while the component is enabled. Each path logs the
 * result and, in debug builds, shows a native popup.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms.GameCenter;

public class GameCenterController : AxesSocial
{
    string TAG = "GameCenterController";

    //-- Public Methods ------------------------------------------------------------------------------------------------/

    public override bool PlayerLoged()
    {
        // A player counts as logged in only with a non-empty id other than "0"; otherwise PlayerId
        // returns an empty string.
        return (Social.localUser != null && Social.localUser.id != string.Empty && Social.localUser.id != "0");
    }
    
    public override string PlayerId()
    {
        return PlayerLoged() ? Social.localUser.id : string.Empty;
    }
    
    public override void InitializePlatform()
    {
        Logger.Log(TAG, "InitializePlatform ");
        GameCenterManager.Init();
    }
    
    public override void AddProgress(string achievementID, float progress)
    {
        Logger.Log(TAG, "AddProgress " + achievementID + ", progres: " + progress);
    }

    public override void ShowAchievementsUI()
    {
        Logger.Log(TAG, "ShowAchievementsUI ");
        GameCenterManager.ShowAchievements(); 
    }

    public override void UnlockAchievement(string achievementID)
    {
        Logger.Log(TAG, "ShowAchievementsUI: " + achievementID);
    }
    public override void ShowLeaderboardUI(string leaderboardId)
    {
        Logger.Log(TAG, "ShowLeaderboardUI: " + leaderboardId);

        GameCenterManager.ShowLeaderboard(leaderboardId);
    }

    public override void ShowLeaderboardUI()
    {
        Debug.Log("GameCenterController ShowLeaderboardUI");

        Logger.Log(TAG, "ShowLeaderboardUI");
        GameCenterManager.ShowLeaderboards();
    }
    
    public override void ReportScore(long score, string leaderboardId)
    {
        // Removing the handler before adding it keeps exactly one OnScoreSubmited subscription,
        // however many scores are reported.
        GameCenterManager.OnScoreSubmitted -= OnScoreSubmited;
        GameCenterManager.OnScoreSubmitted += OnScoreSubmited;
        GameCenterManager.ReportScore(score, leaderboardId, 0L);
    }
    
    public override void SubmitAchievement(float progress, string achievementId)
    {
        Logger.Log(TAG, "Progreso actual: " + GameCenterManager.GetAchievementProgress(achievementId));
        // progress is an increment on the stored value. For example, a current 40 plus 25 submits
        // 65, and the completion notification appears once the sum reaches 100.
        float totalProgress = GameCenterManager.GetAchievementProgress(achievementId) + progress;
        Logger.Log(TAG, "Progreso nuevo: " + totalProgress);
        GameCenterManager.SubmitAchievement(totalProgress, achievementId);
        if (totalProgress >= 100)
        {
            GameCenterManager.ShowGmaeKitNotification("Logro completado!", "Enhorabuena, has completado el logro" + achievementId);
        }
    }

    /// <summary>
    /// On success, reads the current player's all-time global score from the returned leaderboard
    /// and shows its value and rank in a native popup. Failed results show nothing.
    /// </summary>
    void OnScoreSubmited(GK_LeaderboardResult result)
    {
        if (result.IsSucceeded) {
            GK_Score score = result.Leaderboard.GetCurrentPlayerScore(GK_TimeSpan.ALL_TIME, GK_CollectionType.GLOBAL);
        	IOSNativePopUpManager.showMessage("Leaderboard: " + score.LongScore, "Score: " + score.LongScore + "\nRank: " + score.Rank);
        }
    }

    public override void Login(System.Action<bool> loginResultCallback)
    {
        // The lambda runs when authentication completes. loginResultCallback may be null, in which
        // case only the logging and the debug popup happen.
        Social.localUser.Authenticate(success =>
        {
            if (success)
            {

                Logger.Log(TAG, "Social Player Authed ");
                if (Debug.isDebugBuild)
                {
                    IOSNativePopUpManager.showMessage("Game Center Social", "Social Player Authed");
                }
            }
            else
            {
                Logger.Log(TAG, "Social Player authentication failed ");

                if (Debug.isDebugBuild)
                {
                    IOSNativePopUpManager.showMessage("Game Center Social", "Social Player authentication failed");
                }

            }

            if(loginResultCallback != null)
            {
                loginResultCallback(success);
            }
        });
    }

    public override void SignOut()
    {
        Debug.Log("***** SignOut: NOT IMPLEMENTED");
    }

    /// <summary>
    /// OnAuthFinished is subscribed only while the component is enabled, so a disabled component
    /// receives no auth results.
    /// </summary>
    void OnEnable()
    {
        GameCenterManager.OnAuthFinished += HandleOnAuthFinished;
    }

    void OnDisable()
    {
        GameCenterManager.OnAuthFinished -= HandleOnAuthFinished;
    }

    private void HandleOnAuthFinished(ISN_Result result)
    {
        if (result.IsSucceeded)
        {
            Logger.Log(TAG, "Player Authed");
            if (Debug.isDebugBuild)
            {
                IOSNativePopUpManager.showMessage("Game Center ", "Player Authed");
            }
        }
        else
        {
            Logger.Log(TAG, "Player authentication failed: " + result.Error);
            if (Debug.isDebugBuild)
            {
                IOSNativePopUpManager.showMessage("Game Center ", "Player authentication failed");
            }
        }
    }
}
