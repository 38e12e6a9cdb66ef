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
        Assert.NotNull(Object.FindObjectOfType<GarageCarsManager>());
        Assert.NotNull(Object.FindObjectOfType<GUIWdTopBar>());
    }

    [Fact]
    public void TheSecondBootReadsWhatTheFirstSaved()
    {
        Boot();
        Singleton<ManagerBilling>.instance.Give(CurrencyType.HARD_CURRENCY, 50);
        int coins = Singleton<ManagerBilling>.instance.GetBalance(CurrencyType.HARD_CURRENCY);
        Restart();

        // The player has played: no Play button this time
        Boot();
        Assert.True(Singleton<ManagerPlayerPrefs>.instance.prefsData.isPlayedYet);
        Assert.Equal("1MainMenu", SceneManager.GetActiveScene().name);
        Assert.Equal(coins, Singleton<ManagerBilling>.instance.GetBalance(CurrencyType.HARD_CURRENCY));
    }

    [Fact]
    public void SpentTicketsComeBackWithTheTimeAway()
    {
        Boot();
        // a day's first half hour of tickets is free: this one is paid
        Singleton<ManagerBilling>.instance.Buy(() => { }, new Price(1, CurrencyType.TICKET_CURRENCY));
        Assert.Equal(Singleton<ManagerTickets>.instance.MAX_ITEMS_SAVED - 1, Balance(CurrencyType.TICKET_CURRENCY));
        Restart();

        // the player comes back an hour later
        new PlayerPrefsObscure().SetString(Application.bundleIdentifier + "_ManagerTime", System.DateTime.UtcNow.AddHours(-1).ToString());
        Boot();
        WaitForInternetTime();
        Assert.Equal(Singleton<ManagerTickets>.instance.MAX_ITEMS_SAVED, Balance(CurrencyType.TICKET_CURRENCY));
    }
}
