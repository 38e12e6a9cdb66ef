using System;
using System.IO;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// Saving, the cloud and internet time; internet time comes from the local NTP server that RemoteConfiguration names (chrony on 127.0.0.1).
public class SaveTests : Play
{
    // The persistent managers of the start scene with the cloud windows of ManagerPlayerPrefs, then the UI root of the next scene.
    void StartGame(bool debugTime = false)
    {
        ObscuredPrefs.SetBool(ManagerPlayerPrefs.COPPA_ALREADY_SHOWED, true);
        var managers = new GameObject("Managers");
        UnityEngine.Object.DontDestroyOnLoad(managers);
        managers.AddComponent<RemoteConfiguration>();
        managers.AddComponent<BackButton>();
        managers.AddComponent<SceneLoader>();
        managers.AddComponent<ManagerScenes>();
        var prefs = managers.AddComponent<ManagerPlayerPrefs>();
        managers.AddComponent<ManagerPlayerSettigns>();
        managers.AddComponent<EconomyManager>();
        managers.AddComponent<GUIAudioController>();
        managers.AddComponent<ManagerCreditStore>();
        managers.AddComponent<ManagerBilling>();
        managers.AddComponent<ManagerSocial>();
        managers.AddComponent<CloudManager>();
        managers.AddComponent<ManagerTime>().debug = debugTime;
        managers.AddComponent<AutoSave>();
        managers.AddComponent<GUIUtils>();

        prefs.wdCloudConflict = SceneManager.FindPrefab("WdCloudConflict");
        prefs.wdOverriteData = SceneManager.FindPrefab("WdOverriteData");
        Frames(0.1f);

        // The UI comes with the next scene, once the managers have started
        var root = new GameObject("UI Root");
        root.AddComponent<UIRoot>();
        root.AddComponent<UIRootController>();
        Ui<UICamera>(root.transform, "Camera");
    }

    // The cloud switch of the settings panel.
    GUIWdPlayerSettingsCloudSystem CloudButton()
    {
        var go = new GameObject("CloudSystem");
        go.SetActive(false);
        var leaderboards = Ui<GUIWdToogleState>(go.transform, "Leaderboards");
        leaderboards.spBorder = Ui<UISprite>(leaderboards.transform, "Border");
        leaderboards.spBackground = Ui<UISprite>(leaderboards.transform, "Background");
        leaderboards.spBackgroundDark = Ui<UISprite>(leaderboards.transform, "BackgroundDark");
        leaderboards.lbText = new[] { Ui<UILabel>(leaderboards.transform, "Text") };
        var button = go.AddComponent<GUIWdPlayerSettingsCloudSystem>();
        button.lbText = Ui<UILabel>(go.transform, "Text");
        button.guiWdPlayerSettingsLeaderboards = leaderboards;
        go.SetActive(true);
        return button;
    }

    // A scene change: the loading screen comes up.
    static void LoadingScreen()
    {
        new GameObject("Loading").AddComponent<LoadingScene>();
        Frames(0.5f);
    }

    // A first session: the player turns the cloud on, earns 50 coins, plays a minute and a scene change saves; gives the play time saved.
    float PlayAndSaveToTheCloud()
    {
        StartGame();
        WaitForInternetTime();
        CloudButton().ConnectToCloudSystem();
        Frames(0.5f);
        Singleton<ManagerBilling>.instance.Give(CurrencyType.HARD_CURRENCY, 50);
        Frames(61);
        LoadingScreen();
        Assert.False(Singleton<CloudManager>.instance.isSaving);
        return PlayTime;
    }

    static int Coins { get { return Singleton<ManagerBilling>.instance.GetBalance(CurrencyType.HARD_CURRENCY); } }

    static float PlayTime { get { return Singleton<ManagerPlayerPrefs>.instance.prefsData.playerGlobalPlayTime; } }

    static T Ui<T>(Transform parent, string name) where T : Component
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent, false);
        return go.AddComponent<T>();
    }

    [Fact]
    public void InternetTimeIsReadFromTheLocalNtpServer()
    {
        StartGame();
        WaitForInternetTime();

        var time = Singleton<ManagerTime>.instance;
        Assert.True(time.isInternetAvailable);
        Assert.True(Math.Abs((time.currentDateTime - DateTime.UtcNow).TotalSeconds) < 10);
    }

    [Fact]
    public void ANewDayIsRaisedWhenThePlayerComesBackAnotherDay()
    {
        int newDays = 0;
        ManagerTime.NewDay count = () => newDays++;
        ManagerTime.OnNewDay += count;
        try
        {
            // The time's debug mode plays two minutes before midnight: yesterday
            StartGame(debugTime: true);
            WaitForInternetTime();
            Frames(2);
            Restart();

            newDays = 0;
            StartGame();
            WaitForInternetTime();
            Assert.Equal(1, newDays);
            Frames(2);
            Restart();

            // The same day again: no new day
            newDays = 0;
            StartGame();
            WaitForInternetTime();
            Assert.Equal(0, newDays);
        }
        finally { ManagerTime.OnNewDay -= count; }
    }

    [Fact]
    public void ANewDayIsRaisedAtMidnightWhilePlaying()
    {
        int newDays = 0;
        ManagerTime.NewDay count = () => newDays++;
        StartGame(debugTime: true);
        WaitForInternetTime();
        ManagerTime.OnNewDay += count;
        try
        {
            Frames(100);
            Assert.Equal(0, newDays);
            Frames(30);
            Assert.Equal(1, newDays);
        }
        finally { ManagerTime.OnNewDay -= count; }
    }

    [Fact]
    public void ProgressIsSavedOnQuitAndReadBackAfterRestart()
    {
        StartGame();
        Singleton<ManagerBilling>.instance.Give(CurrencyType.HARD_CURRENCY, 50);
        Frames(5);
        // The game counts play time from the start of the app
        float played = Time.realtimeSinceStartup;
        Restart();

        StartGame();
        Assert.Equal(50, Coins);
        Assert.Equal(played, PlayTime, 2);
    }

    [Fact]
    public void TheLoadingScreenSavesSoProgressSurvivesTheGameBeingKilled()
    {
        StartGame();
        Frames(5);
        Singleton<ManagerBilling>.instance.Give(CurrencyType.HARD_CURRENCY, 50);
        LoadingScreen();
        float played = PlayTime;
        Assert.True(played >= 5);
        // Killed: nothing more is saved
        EngineLoop.Reset();

        StartGame();
        Assert.Equal(50, Coins);
        Assert.Equal(played, PlayTime, 2);
    }

    [Fact]
    public void CloudSaveIsReadBackAfterRestart()
    {
        float played = PlayAndSaveToTheCloud();
        // Closed by the system in the background, then started again
        EngineLoop.Reset();

        string read = null;
        CloudReadData onRead = data => read = data;
        CloudManager.OnCloudReadData += onRead;
        try
        {
            StartGame();
            WaitForInternetTime();
        }
        finally { CloudManager.OnCloudReadData -= onRead; }

        var cloud = JsonUtility.FromJson<PlayerPrefStore>(read);
        Assert.Equal(played, cloud.playerGlobalPlayTime, 2);
        Assert.Equal(50, cloud.hardCurrency);
        Assert.Equal(Singleton<ManagerSocial>.instance.PlayerId(), cloud.idGooglePlay);
        // Same device, nothing newer in the cloud: no conflict, and the cloud takes saves again
        Assert.Null(UnityEngine.Object.FindObjectOfType<GUIWdCloudConflict>());
        Assert.True(Singleton<ManagerPlayerPrefs>.instance.cloudController.CanSaveCloud());
    }

    // The loading screen of the first scene, then the start scene with its UI hidden until the loading closes.
    SceneMainLogic StartScene()
    {
        var go = new GameObject("LoadingScene0Start");
        go.SetActive(false);
        var loading = go.AddComponent<SceneLoadingTutorialController>();
        loading.GUILoadingTutorial = Ui<UIWidget>(go.transform, "Tutorial");
        loading.wdPlayButton = Ui<UIWidget>(go.transform, "Play");
        loading.wdLoading = Ui<UIWidget>(go.transform, "Loading");
        loading.wdMsgLoadingContainer = Ui<UIWidget>(go.transform, "Message");
        loading.lbLoadPercentage = Ui<UILabel>(go.transform, "Percentage");
        loading.spFill = Ui<UISprite>(go.transform, "Fill");
        loading.spFillShadow = Ui<UISprite>(go.transform, "FillShadow");
        loading.loadingDestroyer = go.AddComponent<LoadingDestroyer>();
        go.SetActive(true);

        var start = new GameObject("0Start").AddComponent<SceneMainLogic>();
        start.uiRootGame = Ui<UIRoot>(start.transform, "UI Root Game");
        start.uiRootGame.gameObject.SetActive(false);
        Frames(1);
        return start;
    }

    [Fact]
    public void TheFirstRunWaitsForPlayAndLaterRunsGoStraightIn()
    {
        StartGame();
        var start = StartScene();
        var loading = UnityEngine.Object.FindObjectOfType<SceneLoadingTutorialController>();
        Assert.True(loading.wdPlayButton.gameObject.activeSelf);
        Assert.False(start.uiRootGame.gameObject.activeSelf);

        loading.CloseWindow();
        Frames(0.1f);
        Assert.True(start.uiRootGame.gameObject.activeSelf);
        Restart();

        StartGame();
        start = StartScene();
        Assert.Null(UnityEngine.Object.FindObjectOfType<SceneLoadingTutorialController>());
        Assert.True(start.uiRootGame.gameObject.activeSelf);
    }

    [Fact]
    public void PhotoModeTakesThePictureWithoutTheHudAndSavesIt()
    {
        var hud = new GameObject("HUD");
        var watermark = new GameObject("GameName");
        watermark.SetActive(false);
        var screenshot = new GameObject("Photo").AddComponent<ScreenshotLogic>();
        bool taken = false, saved = false;

        screenshot.TakeScreensShoot(new[] { hud }, new[] { watermark }, () => taken = true);
        Frames(0.1f);
        Assert.True(taken);
        Assert.False(hud.activeSelf);
        Assert.True(watermark.activeSelf);

        screenshot.SaveScreenshot(() => saved = true);
        Assert.True(saved);
        Assert.Single(Directory.GetFiles(Path.Combine(dataDir, "CDSDPhoto"), "screen_1280x720_*.png"));
    }
}
