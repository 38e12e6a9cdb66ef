using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The settings, the system pop-ups, the tutorial, cross-promo and the testing panels, reached with the scenes' buttons.
public class SettingsTests : Play
{

    static void BackKey()
    {
        Input.SimulateKeyDown(KeyCode.Escape);
        Frames(0.1f);
    }

    static float Mixer(string group)
    {
        Singleton<GUIAudioController>.instance.masterMixer.GetFloat(group, out float db);
        return db;
    }

    [Fact]
    public void TheSettingsChosenAreKeptAfterARestartAndTheNotificationsFollowThem()
    {
        Boot();
        Tap("BtSettings");
        Tap("BtDriveTilt");
        Input.acceleration = new Vector3(0.3f, 0f, 0f);
        Tap("BtOpenCalibrate");
        Tap("BtCalibrate");
        Frames(1);
        Tap("BtCalibrateEnd");
        Input.acceleration = Vector3.zero;
        Assert.False(Shown("PnCalibrate"));
        // turning notifications off asks first
        Tap("BtNotifications");
        Tap("BtDisableNotifications");
        Assert.False(Shown("PnDisableNotifications"));
        Tap("BtMusic");
        Assert.Equal(-80f, Mixer("MusicVol"));
        Assert.Equal(0f, Mixer("FxVol"));
        Restart();

        Boot();
        // the music stays muted from the start
        Assert.Equal(-80f, Mixer("MusicVol"));
        Tap("BtSettings");
        var settings = Singleton<ManagerPlayerSettigns>.instance;
        Assert.Equal(DriveControl.TILT, settings.driveControl);
        Assert.True(GameObject.Find("BtDriveTilt").GetComponent<UIToggle>().value);
        Assert.False(GameObject.Find("BtDriveArrows").GetComponent<UIToggle>().value);
        Assert.Equal(0.3f, settings.calibrate);
        Assert.Equal("OFF", GameObject.Find("BtNotifications").transform.Find("Text").GetComponent<UILabel>().text);
        EngineLoop.SendToAll("OnApplicationPause", true);
        Assert.DoesNotContain(log, l => l.Contains("programada para"));
        EngineLoop.SendToAll("OnApplicationPause", false);

        // the tick button turns them on again, the music button unmutes
        Tap("BtEnableNotifications");
        Tap("BtMusic");
        Assert.Equal(0f, Mixer("MusicVol"));
        EngineLoop.SendToAll("OnApplicationPause", true);
        Assert.Contains(log, l => l.Contains("programada para"));
    }

    [Fact]
    public void TheBackKeyClosesTheLastScreenThenOpensTheExitPopUpAndClosesItAgain()
    {
        Boot();
        Tap("BtSettings");
        // a pop-up closed with its button leaves nothing for the key
        Tap("BtOpenCalibrate");
        Frames(0.1f);
        Tap("BtCalibrateClose");
        BackKey();
        Assert.False(Shown("BtQuality"));
        BackKey();
        Assert.True(Shown("BtCloseApplication"));
        BackKey();
        Assert.False(Shown("BtCloseApplication"));
        BackKey();
        Assert.True(Shown("BtCloseApplication"));
        Tap("BtClosePopUp");
        Assert.False(Shown("BtCloseApplication"));

        // the top bar's back button does what the key does
        Tap("BtBack");
        Tap("BtCloseApplication");
        Assert.Contains(log, l => l == "Log: Application.Quit");
    }

    [Fact]
    public void TheTestingPanelsOfTheTopBarGiveCurrencyShowTheTimesAndPutAMissionInTheFirstSlot()
    {
        Boot();
        Tap("BtTesting");
        Tap("BtTestEarnHard");
        Assert.Equal(10000, Balance(CurrencyType.HARD_CURRENCY));
        Tap("BtTestTestingAds");
        Assert.Equal("Ads On", Label("pnTesting", "LbAds"));
        Tap("BtTestTestingAds");
        Assert.Equal("Ads Off", Label("pnTesting", "LbAds"));
        Frames(1);
        Assert.StartsWith("Build v.", Label("OSD", "Compilation"));
        Assert.StartsWith("FPS: ", Label("OSD", "FPS"));
        Assert.NotEqual("", Label("Time", "lbCurrentTime"));
        Tap("BtTesting");
        Assert.False(Shown("BtTestEarnHard"));

        Tap("BtTestingMission");
        Tap("BtTestMission_DRIFT_DISTANCE");
        Assert.Equal(MissionType.DRIFT_DISTANCE, Singleton<MissionsManager>.instance.slot1.mission.missionData.mission);
    }

    [Fact]
    public void RateUsIsAskedAfterASecondCarAndAgainAfterTheFirstUpgradeThenOpensTheStore()
    {
        Boot();
        // the testing panel's cars unlocked, then coins for the first upgrade
        Tap("BtTesting");
        Tap("BtTestUnlockAllCars");
        TapWhenShown("BtRemindMeLater");
        Frames(0.1f);
        Assert.False(Shown("BtRate"));
        Tap("BtTesting");
        Tap("BtTestEarnHard");
        Tap("BtTesting");
        Tap("BtGarage");
        Tap("BtUpgradeCar");
        TapWhenShown("BtRate");
        Frames(0.1f);
        Assert.Contains(log, l => l == "Log: Application.OpenURL: market://details?id=com.dratavio.game");
        Assert.False(Shown("BtRate"));
    }

    [Fact]
    public void WithoutInternetThePolicyBannerStaysHiddenAndIsNotTakenAsAccepted()
    {
        Boot();
        Assert.False(Shown("WdPolicyBanner"));
        Assert.False(Singleton<ManagerPlayerPrefs>.instance.GetBool("KEY_POLICY_ACCEPTED"));
    }

    // What Android's permission plugin answers (UnitySendMessage); off Android nothing answers.
    static void PermissionPlugin(string callback, string status)
    {
        Singleton<GrantPermission>.instance.SendMessage(callback, "{\"permission\":\"android.permission.WRITE_EXTERNAL_STORAGE\",\"status\":\"" + status + "\"}");
        Frames(0.1f);
    }

    [Fact]
    public void TheStoragePermissionPopUpComesWhenItIsMissingAndGoesWithTheAnswerOrTheClose()
    {
        Boot();
        PermissionPlugin("permissionCheckGrantedCallbackInternal", "PERMISSION_DENIED");
        Tap("BtClosePermission");
        Frames(0.1f);
        Assert.False(Shown("BtClosePermission"));
        PermissionPlugin("permissionCheckGrantedCallbackInternal", "PERMISSION_DENIED");
        // the system's own dialog answers for the pop-up
        Tap("BtAcceptPermission");
        Assert.True(Shown("BtAcceptPermission"));
        PermissionPlugin("permissionRequestCallbackInternal", "PERMISSION_DENIED_NEVER_ASK_AGAIN");
        Assert.False(Shown("BtAcceptPermission"));

        // asked never again: the advice instead
        PermissionPlugin("permissionCheckGrantedCallbackInternal", "PERMISSION_DENIED");
        Assert.False(Shown("BtAcceptPermission"));
        Tap("BtCloseAdvice");
        Frames(0.1f);
        Assert.False(Shown("BtCloseAdvice"));
    }

    [Fact]
    public void CrossPromoOpensItsGameOnTheMenuAndThePauseAndInForcedModeOnlyTheForcedPanelShows()
    {
        const string link = "Log: Application.OpenURL: market://details?id=com.dratavio.drasaza";
        Boot();
        Assert.False(Shown("BtCrossPromoForced"));
        Tap("BtCrossPromoMenu");
        Assert.Single(log, l => l == link);
        Tap("BtGarage");
        Tap("BtDrive");
        Frames(5);
        Tap("PauseButton");
        Tap("BtCrossPromoPause");
        Assert.Equal(2, log.FindAll(l => l == link).Count);
        Restart();

        // the remote configuration turns the forced mode on
        SceneManager.LoadScene(0);
        Frames(0.1f);
        Singleton<RemoteConfiguration>.instance.crosspromoStatus = (int)CrosspromoState.forceMode;
        Frames(10);
        Assert.False(Shown("BtCrossPromoMenu"));
        Tap("BtCrossPromoForced");
        Assert.Equal(3, log.FindAll(l => l == link).Count);
        Tap("BtCrossPromoForcedClose");
        Assert.False(Shown("BtCrossPromoForced"));
        Assert.True(Shown("WdInfo"));
    }

    [Fact]
    public void TheFirstRunsTutorialShowsItsPopUpsOnceAndTheyStayDoneAfterARestart()
    {
        Boot();
        Tap("BtTesting");
        Tap("BtTestEarnHard");
        Tap("BtTesting");
        // the car can be upgraded: told once
        Tap("BtGarage");
        TapWhenShown("BtTutoUpgradeClose");
        Tap("BtDrive");
        // the first game's pop-up, closed without completing it, comes back the next game
        TapWhenShown("BtTutoIngameClose");
        Frames(0.1f);
        Tap("PauseButton");
        Tap("BtBackToMenu");
        Frames(5);
        Tap("BtGarage");
        Frames(1);
        Assert.False(Shown("BtTutoUpgrade"));
        Tap("BtDrive");
        TapWhenShown("BtTutoIngameComplete");
        // the trunk fills in the game: claimed from the trunk's pop-up, then told again in the garage
        Frames(1);
        Singleton<ManagerCarLoader>.instance.selectedCarInfo.carTrunkChronometer.AddAmount(10000);
        Frames(0.1f);
        Tap("BtTutoClaimTrunk");
        Frames(0.1f);
        Assert.True(Object.FindObjectOfType<GUIWdCarTrunkGame>().trungGamePopUp.gameObject.activeInHierarchy);
        Tap("PauseButton");
        Tap("BtBackToMenu");
        Frames(5);
        Tap("BtGarage");
        TapWhenShown("BtTutoTrunkComplete");
        Restart();

        Boot();
        Tap("BtGarage");
        Frames(1);
        Assert.False(Shown("BtTutoTrunkComplete"));
        Tap("BtDrive");
        Frames(5);
        Assert.False(Shown("BtTutoUpgrade"));
        Assert.False(Shown("BtTutoIngameComplete"));
        Assert.Equal("2Game", SceneManager.GetActiveScene().name);
    }
}
