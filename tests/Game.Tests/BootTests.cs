using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The start as on a phone: the first scene, the loading screen of the start, the player's tap on Play, then the main menu.
public class BootTests : Play
{
    [Fact]
    public void BootsToTheMainMenu()
    {
        Boot();

        Assert.Equal("1MainMenu", SceneManager.GetActiveScene().name);
        Assert.Equal(MainScene.MAIN_MENU, Singleton<ManagerScenes>.instance.GetComponent<SceneLoader>().currentMainScene);
        Assert.NotNull(GUIControllerMainMenu.instance);
        Assert.NotNull(UnityEngine.Object.FindObjectOfType<GarageCarsManager>());
        Assert.NotNull(UnityEngine.Object.FindObjectOfType<GUIWdTopBar>());
    }

    [Fact]
    public void TheFirstRunsConsentStartsAdsAnalyticsSignInAndTheCloudAndLaterRunsDoNotAskAgain()
    {
        SceneManager.LoadScene(0);
        Frames(5);
        // closed on the pop-up, then started again
        Restart();
        Assert.DoesNotContain(log, l => l.StartsWith("Exception"));
        SceneManager.LoadScene(0);
        Frames(5);
        // Play waits behind the pop-up
        Assert.Null(GameObject.Find("Play"));
        Assert.DoesNotContain(log, l => l.Contains("[GA]"));
        Tap("BtAcceptCoppa");
        Frames(1);
        Assert.Contains(log, l => l.Contains("[GA] design start_app"));
        Assert.Contains(log, l => l.Contains("IronSource integration: initialized"));
        Assert.True(Singleton<ManagerSocial>.instance.IsPlayerLoged());
        TapWhenShown("Play");
        Frames(10);
        // a scene change with its loading screen saves, to the cloud too
        Tap("BtGarage");
        Tap("BtDrive");
        Frames(5);
        Assert.True(File.Exists(Path.Combine(dataDir, "social", "savedgames", "local-player", "savegame.bin")));
        Restart();

        log.Clear();
        SceneManager.LoadScene(0);
        Frames(2);
        Assert.Null(GameObject.Find("BtAcceptCoppa"));
        Assert.Contains(log, l => l.Contains("[GA] design start_app"));
        Assert.True(Singleton<ManagerSocial>.instance.IsPlayerLoged());
        Frames(10);
        Assert.Equal("1MainMenu", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void AReinstallShowsTheCloudConflictAndTheCloudsDataComesBackAfterTheRestart()
    {
        Environment.SetEnvironmentVariable("GAME_CLOUD_DIR", Path.Combine(dataDir, "cloud"));
        try
        {
            Boot();
            Tap("BtDailyRewards");
            Tap("BtClaimDailyReward");
            Tap("BtCloseDailyReward");
            int coins = Balance(CurrencyType.HARD_CURRENCY);
            Assert.True(coins > 0);
            Tap("BtGarage");
            Tap("BtDrive");
            Frames(5);
            Restart();

            // the phone's data is gone, the cloud's stays
            Environment.SetEnvironmentVariable("GAME_DATA_DIR", Path.Combine(dataDir, "reinstalled"));
            EngineLoop.Reset();
            SceneManager.LoadScene(0);
            Frames(5);
            Tap("BtAcceptCoppa");
            TapWhenShown("BtCloudData");
            Assert.Equal(coins.ToString(), GameObject.Find("WdCloudConflict(Clone)").GetComponent<GUIWdCloudConflict>().cloudData.lblHard.text);
            Tap("btnAccept");
            TapWhenShown("BtOverrideData");
            Frames(3);
            Assert.Contains(log, l => l.Contains("Scene loaded: 00Reset"));
            // the restored data is the cloud's, which holds no consent: the new start asks it again
            TapWhenShown("BtAcceptCoppa");
            TapWhenShown("Play");
            Frames(10);

            Assert.Equal("1MainMenu", SceneManager.GetActiveScene().name);
            Assert.Single(UnityEngine.Object.FindObjectsOfType<ManagerBilling>());
            Assert.Equal(coins, Balance(CurrencyType.HARD_CURRENCY));
        }
        finally { Environment.SetEnvironmentVariable("GAME_CLOUD_DIR", null); }
    }

    [Fact]
    public void ADayAwayByTheNtpServersClockBringsTheSpentTicketsBackAndANewDayAndALongPauseAsksTheClockAgain()
    {
        Boot();
        // a day's first half hour of tickets is free: this one is paid
        Singleton<ManagerBilling>.instance.Buy(() => { }, new Price(1, CurrencyType.TICKET_CURRENCY));
        Assert.Equal(Singleton<ManagerTickets>.instance.MAX_ITEMS_SAVED - 1, Balance(CurrencyType.TICKET_CURRENCY));
        Restart();

        // the player comes back a day later
        var prefs = new PlayerPrefsObscure();
        prefs.SetString(Application.bundleIdentifier + "_ManagerTime", DateTime.UtcNow.AddDays(-1).ToString());
        string key = Application.bundleIdentifier + "_GameAnalitycsController_";
        var played = JsonUtility.FromJson<_ManagerAnalitycs>(prefs.GetString(key));
        played.lastDayPlayed = DateTime.UtcNow.AddDays(-1).ToString();
        prefs.SetString(key, JsonUtility.ToJson(played));
        int newDays = 0;
        ManagerTime.NewDay count = () => newDays++;
        ManagerTime.OnNewDay += count;
        Boot();
        WaitForInternetTime();
        ManagerTime.OnNewDay -= count;
        Assert.Equal(1, newDays);
        Assert.Equal(Singleton<ManagerTickets>.instance.MAX_ITEMS_SAVED, Balance(CurrencyType.TICKET_CURRENCY));
        Assert.Equal(played.consecutiveDaysPlaying + 1, Singleton<ManagerAnalitycs>.instance.managerData.consecutiveDaysPlaying);

        // away for more than a minute and a half: the NTP server is asked again, and the clock keeps its pace
        var clock = Singleton<ManagerTime>.instance;
        EngineLoop.SendToAll("OnApplicationPause", true);
        // in the background real time passes in one go, the game's time stands
        float frame = EngineLoop.frameDeltaTime;
        EngineLoop.frameDeltaTime = 91;
        Time.timeScale = 0;
        EngineLoop.Frame();
        Time.timeScale = 1;
        EngineLoop.frameDeltaTime = frame;
        for (DateTime tick = clock.lastDateTime; clock.lastDateTime == tick; ) Frames(EngineLoop.frameDeltaTime);
        EngineLoop.SendToAll("OnApplicationPause", false);
        WaitForInternetTime();
        DateTime back = clock.lastDateTime;
        Frames(10);
        Assert.InRange((clock.lastDateTime - back).TotalSeconds, 9, 11);
    }
}
