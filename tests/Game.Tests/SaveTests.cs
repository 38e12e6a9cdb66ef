using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// Saving on a scene change, the cloud, and the game's clock at midnight (during a gymkhana).
public class SaveTests : Play
{
    static float PlayTime { get { return Singleton<ManagerPlayerPrefs>.instance.prefsData.playerGlobalPlayTime; } }

    [Fact]
    public void AKilledGameKeepsWhatItsLastSceneChangeSavedAndReadsItBackFromTheCloudWithoutAConflict()
    {
        Boot();
        WaitForInternetTime();
        Tap("BtTesting");
        Tap("BtTestEarnHard");
        int coins = Balance(CurrencyType.HARD_CURRENCY);
        // the loading screen saves, to the cloud too
        Tap("BtGarage");
        Tap("BtDrive");
        Frames(5);
        float played = PlayTime;
        Assert.True(played > 15);
        // killed: nothing more is saved
        EngineLoop.Reset();

        string read = null;
        CloudReadData onRead = data => read = data;
        CloudManager.OnCloudReadData += onRead;
        Boot();
        WaitForInternetTime();
        CloudManager.OnCloudReadData -= onRead;
        Assert.Equal(coins, Balance(CurrencyType.HARD_CURRENCY));
        Assert.Equal(played, PlayTime, 2);
        var cloud = JsonUtility.FromJson<PlayerPrefStore>(read);
        Assert.Equal(played, cloud.playerGlobalPlayTime, 2);
        Assert.Equal(coins, cloud.hardCurrency);
        // same device, nothing newer in the cloud: no conflict, and the cloud takes saves again
        Assert.Null(Object.FindObjectOfType<GUIWdCloudConflict>());
        Assert.True(Singleton<ManagerPlayerPrefs>.instance.cloudController.CanSaveCloud());
    }

    [Fact]
    public void SavesCutShortStartAfreshAtTheNextRun()
    {
        Boot();
        // the starter bundle's offer ends: the bundle is saved without it
        IAPChronometer offer = Singleton<IAPChronometer>.instance;
        offer.AddTime(offer.chronoController.data.timeLeft);
        Restart();
        var prefs = new PlayerPrefsObscure();
        foreach (string key in new[] { "_ManagerDailyReward_REWARDS", "_ManagerBundle", "_ManagerCarDiscountOffer", "_ManagerRateUs", "_ManagerChallengeChronometer", "_GameAnalitycsController_", "_CarProgressController_1" })
        {
            string saved = prefs.GetString(Application.bundleIdentifier + key, "");
            prefs.SetString(Application.bundleIdentifier + key, saved.Substring(0, saved.Length / 2));
        }

        Boot();
        int coins = Balance(CurrencyType.HARD_CURRENCY);
        Tap("DailyRewards");
        Tap("BtClaimDailyReward");
        Assert.Equal(coins + Singleton<EconomyManager>.instance.dailyRewardDAO.GetRewards(true)[0].amount, Balance(CurrencyType.HARD_CURRENCY));
        Tap("BtCloseDailyReward");
        Tap("BtBundle");
        Assert.True(Shown<GUIPnPopUpOffer>("PnPopUpOffer(Clone)").wdStarterPack.gameObject.activeSelf);
        Assert.True(Singleton<ManagerCarDiscountOffer>.instance.isCarOfferAvailable);
    }

    [Fact]
    public void ANewDayIsRaisedAtMidnightWhileInAGymkhana()
    {
        SceneManager.LoadScene(0);
        Frames(0.1f);
        // the debug mode of the start scene's clock starts it two minutes before midnight
        Singleton<ManagerTime>.instance.debug = true;
        Frames(5);
        Tap("BtAcceptCoppa");
        Tap("Play");
        WaitForInternetTime();
        int newDays = 0;
        ManagerTime.NewDay count = () => newDays++;
        ManagerTime.OnNewDay += count;
        // in a gymkhana when midnight comes: the photo spots are hidden
        TapWhenShown("BtChallenges");
        TapWhenShown("BtChallengePlay");
        Frames(80);
        TapWhenShown("BtChallengeStart");
        Frames(20);
        Assert.Equal(0, newDays);
        Frames(30);
        Assert.True(Scene2GameLogic.instance.onChallenge);
        ManagerTime.OnNewDay -= count;
        Assert.Equal(1, newDays);
        Assert.True(Singleton<ManagerTime>.instance.isInternetAvailable);
    }
}
