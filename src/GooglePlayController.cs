/*
 * Implements AxesSocial on Google Play Games. InitializePlatform configures PlayGamesPlatform with
 * saved games enabled and activates it, and ManagerSocial.Init calls it right after adding this
 * component. Later calls use the platform Instance or Unity's Social API.
 */
using UnityEngine;
using GooglePlayGames;
using GooglePlayGames.BasicApi;

public class GooglePlayController : AxesSocial{
    string TAG = "GooglePlayController";
    //-- Public Methods ------------------------------------------------------------------------------------------------/
    
    public override bool PlayerLoged(){
        return PlayGamesPlatform.Instance.IsAuthenticated();
    }
    
    public override string PlayerId(){
        return PlayerLoged() ? PlayGamesPlatform.Instance.localUser.id : string.Empty;
    }

    public string PlayerEmail(){
        // The cast to PlayGamesLocalUser depends on the platform having been activated by
        // InitializePlatform.
        return PlayerLoged() ? ((PlayGamesLocalUser) Social.localUser).Email : string.Empty;
    }
    
    public override void Login(System.Action<bool> loginResultCallback){
        PlayGamesPlatform.Instance.Authenticate(loginResultCallback);
    }
    
    public override void SignOut(){
        PlayGamesPlatform.Instance.SignOut();
    }

    public override void ShowAchievementsUI(){
        Social.ShowAchievementsUI();
    }
    
    public override void AddProgress(string achievementID, float progress){
        // Progress is truncated to an int step count, so 2.9 increments by 2 and values between 0
        // and 1 add nothing. The result is ignored.
        PlayGamesPlatform.Instance.IncrementAchievement(achievementID, (int)progress, success => {});
    }
    
    public override void UnlockAchievement(string achievementID){
        // Reports 100 percent to unlock and logs the outcome asynchronously. The achievements UI
        // opens right away, without waiting for the result.
        Social.ReportProgress(achievementID, 100.0, success => {
            if (success) {
                Logger.Log(TAG, "UnlockAchievement!!!", Color.magenta);
            } else {
                Logger.Log(TAG, "Couldn't UnlockAchievement!!!", Color.red);
            }
        });

        ShowAchievementsUI();
    }

    public override void InitializePlatform(){
        PlayGamesPlatform.DebugLogEnabled = Debug.isDebugBuild;
        PlayGamesClientConfiguration configuration = new PlayGamesClientConfiguration.Builder()
            .EnableSavedGames()
            .Build();

        PlayGamesPlatform.InitializeInstance(configuration);
        PlayGamesPlatform.Activate();
    }
    

    public override void ShowLeaderboardUI(string leaderboardId){
        PlayGamesPlatform.Instance.ShowLeaderboardUI(leaderboardId);
    }
    
    public override void ShowLeaderboardUI(){
        PlayGamesPlatform.Instance.ShowLeaderboardUI();
    }

    public override void ReportScore(long score, string leaderboardId){
        Social.ReportScore(score, leaderboardId, success => {});
    }
    
    public override void SubmitAchievement(float progress, string achievementId){
    }
}
