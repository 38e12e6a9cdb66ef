/*
 * Single access point for the game's social features. It owns one AxesSocial, created as a
 * GooglePlayController on its own GameObject, and forwards achievement, leaderboard and score
 * calls to it. Nothing is created until the ObscuredPrefs COPPA flag is set, either at enable time
 * or through a later Init call. Login guards against overlapping attempts, remembers a declined
 * start-of-game prompt, and on success ties the cloud save to the player id. Forwarders other than
 * Login and IsPlayerLoged assume Init has run.
 */
using UnityEngine;
using System;
using UnityEngine.SceneManagement;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using CodeStage.AntiCheat.ObscuredTypes;

public class ManagerSocial : Singleton<ManagerSocial> {
    
    private AxesSocial socialPlatform;
    string TAG = "ManagerSocial";
    private Action<bool> loginResultCallback;
    private bool isLogin;
    bool isAskingInitGame = false;
    
    
    /// <summary>
    /// Each key is the bundle identifier plus a fixed suffix. The properties below read and write
    /// them as booleans through ManagerPlayerPrefs, and the login key backs userCanceledLogin.
    /// </summary>
    string KEY_FIRST_TIME_MAP { get { return Application.bundleIdentifier + ".keyFirstTimeMap"; } }
    string KEY_FIRST_TIME_CAR_STORE { get { return Application.bundleIdentifier + ".keyFirstFastTravel"; } }
    string KEY_TUTORIAL_COMPLETED { get { return Application.bundleIdentifier + ".keyTutorialCompleted"; } }
    string KEY_LOGIN_GOOGLE_PLAY_SERVICES { get { return Application.bundleIdentifier + ".keyLoginPlayServices"; } }
    
    #region Parameters
    public bool firstTimeMap
    {
        get { return Singleton<ManagerPlayerPrefs>.instance.GetBool(KEY_FIRST_TIME_MAP); }
        set { Singleton<ManagerPlayerPrefs>.instance.SetBool(KEY_FIRST_TIME_MAP, value); }
    }

    public bool firstTimeCarStore
    {
        get { return Singleton<ManagerPlayerPrefs>.instance.GetBool(KEY_FIRST_TIME_CAR_STORE); }
        set { Singleton<ManagerPlayerPrefs>.instance.SetBool(KEY_FIRST_TIME_CAR_STORE, value); }
    }

    public bool tutorialCompleted
    {
        get { return Singleton<ManagerPlayerPrefs>.instance.GetBool(KEY_TUTORIAL_COMPLETED); }
        set { Singleton<ManagerPlayerPrefs>.instance.SetBool(KEY_TUTORIAL_COMPLETED, value); }
    }
    
    /// <summary>
    /// Cuando el jugador ha cancelado una tentativa de iniciar sesion no se lo pedimos mas.
    /// </summary>
    /// <value><c>true</c> if user canceled login; otherwise, <c>false</c>.</value>
    public bool userCanceledLogin
    {
        get { return Singleton<ManagerPlayerPrefs>.instance.GetBool(KEY_LOGIN_GOOGLE_PLAY_SERVICES); }
        set { Singleton<ManagerPlayerPrefs>.instance.SetBool(KEY_LOGIN_GOOGLE_PLAY_SERVICES, value); }
    }

    #endregion

    void OnEnable(){
        if (ObscuredPrefs.GetBool(ManagerPlayerPrefs.COPPA_ALREADY_SHOWED)){
            Init();
        }
    }

    public void Init(){
        // Each call adds another GooglePlayController and replaces socialPlatform. OnDisable
        // destroys the first one GetComponent finds, so Init should run at most once per enable.
        socialPlatform = gameObject.AddComponent<GooglePlayController>();
        socialPlatform.InitializePlatform();
    }
    
    void OnDisable(){
        Destroy(gameObject.GetComponent<GooglePlayController>());
    }

    public void UnlockAchievement(string achivementID){
        socialPlatform.UnlockAchievement(achivementID);
    }

    public string PlayerId(){
        return socialPlatform.PlayerId();
    }

    public void Login(Action<bool> loginResultCallback, bool isAskingInitGame = false){
        //Anonymizacion. No llamar a ningun metodo de social si no se ha aceptado la politica.
        if (!ObscuredPrefs.GetBool(ManagerPlayerPrefs.COPPA_ALREADY_SHOWED) || socialPlatform == null) {
            return;
        }

        // Stored because ActionLogin runs later and needs to know whether this attempt was a
        // start-of-game prompt.
        this.isAskingInitGame = isAskingInitGame;

        // A declined login is not retried at game start, but an explicit request (isAskingInitGame
        // false) still goes ahead.
        if (userCanceledLogin && isAskingInitGame)
        {
            Logger.Log(TAG, "El usuario cancelo el inicio de sesion en google y no se le pedira");
            return;
        }

        Logger.Log(TAG, "Trying login: " + isLogin);
        // isLogin blocks overlapping attempts. A second call made before ActionLogin runs is only
        // logged, and its callback is never invoked.
        if (!isLogin)
        {
            isLogin = true;
            this.loginResultCallback = loginResultCallback;
            socialPlatform.Login(ActionLogin);
        }
        else
        {
            Logger.Log(TAG, "Yet try loging ");
        }
    }

    /// <summary>
    /// On success, the cloud is downloaded if the stored id is empty or matches the player id;
    /// otherwise the different-user conflict is shown. On failure with no stored id, cloud reads
    /// are disabled and the canceled-login notice is shown. A failed start-of-game prompt sets
    /// userCanceledLogin, and a success clears it.
    /// </summary>
    void ActionLogin(bool succes){
        // The callback runs while isLogin is still true, so a Login call made from inside it is
        // refused.
        loginResultCallback(succes);
        if (succes) {
            string googleId = Singleton<ManagerPlayerPrefs>.instance.prefsData.idGooglePlay;
            if (googleId == string.Empty || googleId == PlayerId()) {
                Logger.Log(TAG, "Download cloud after success login: " + PlayerId());
                Singleton<ManagerPlayerPrefs>.instance.cloudController.canReadData = true;
                // Storing the id binds the local save to this player, so a later login with
                // another id takes the conflict branch.
                Singleton<ManagerPlayerPrefs>.instance.prefsData.idGooglePlay = PlayerId();
                Singleton<ManagerPlayerPrefs>.instance.cloudController.GetCloud();
            }
            else{
                Logger.Log(TAG, "ShowConflictDifferentUser local: " + Singleton<ManagerPlayerPrefs>.instance.prefsData.idGooglePlay + " google: " + PlayerId());
                Singleton<ManagerPlayerPrefs>.instance.cloudController.ShowConflictDifferentUser(null);
            }

            userCanceledLogin = false;
        }else if(Singleton<ManagerPlayerPrefs>.instance.prefsData.idGooglePlay == string.Empty){
            Logger.Log(TAG, "Couldn't login user ");
            Singleton<ManagerPlayerPrefs>.instance.cloudController.canReadData = false;
            Singleton<ManagerPlayerPrefs>.instance.cloudController.ShowLoginCanceled();

            if (isAskingInitGame)
            {
                userCanceledLogin = true;
            }
            
        }else if (isAskingInitGame){
            userCanceledLogin = true;
        }

        isLogin = false;
    }

    public bool IsPlayerLoged(){
        // Null-safe check: returns false with no platform, a null id or an empty id.
        if (socialPlatform != null && socialPlatform.PlayerId() != null) {
            return (socialPlatform.PlayerId() != string.Empty);
        }

        return false;
    }

    //-- Public Methods ------------------------------------------------------------------------------------------------/
    public void ShowAchievementsUI() {
        socialPlatform.ShowAchievementsUI();
    }
    
    public void AddProgress(string achievementID, float progress){
        socialPlatform.AddProgress(achievementID, progress);
    }

    public void ShowLeaderboardUI(string leaderboardId){
        socialPlatform.ShowLeaderboardUI(leaderboardId);
    }
    
    public void ShowLeaderboardUI(){
        socialPlatform.ShowLeaderboardUI();
    }

    public void ReportScrore(long score, string leaderboardId){
        socialPlatform.ReportScore(score, leaderboardId);
    }
    
    public void SubmitAchievement(float progress, string achievementId){
        socialPlatform.SubmitAchievement(progress, achievementId);
    }

    //-- Only for TEST ---------------------------------------------------------------------------------------------------/
    public void ShowLeaderboard1(){
        ShowLeaderboardUI("leaderboard1");
    }

    public void ReportScoreToLeaderboard1(){
        ReportScrore(60, "leaderboard1");
    }

    public void SubmitAchievement1(){
        SubmitAchievement(10, "achievement_1");        
    }

    public void GoToAdsScene(){
        SceneManager.LoadScene(1);
    }     
}
