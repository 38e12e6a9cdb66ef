/*
 * Defines the abstract social-platform contract that GooglePlayController and GameCenterController
 * implement. ManagerSocial stores its platform as this base type and forwards login, player id,
 * achievement, leaderboard and score calls through it.
 */
using UnityEngine;

public abstract class AxesSocial : MonoBehaviour{
    public abstract void InitializePlatform();
    public abstract void Login(System.Action<bool> loginResultCallback);
    public abstract void SignOut();
    public abstract bool PlayerLoged();
    public abstract string PlayerId();
    public abstract void UnlockAchievement(string achievementID);
    public abstract void AddProgress(string achievementID, float progress);
    
    public abstract void ShowAchievementsUI();
    public abstract void ShowLeaderboardUI(string leaderboardId);
    public abstract void ShowLeaderboardUI();
    public abstract void ReportScore(long score, string leaderboardId);
    public abstract void SubmitAchievement(float progress, string achievementId);
    }
