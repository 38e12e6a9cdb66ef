using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The start as on a phone: the first scene, the loading screen of the start, the player's tap on Play, then the main menu.
public class BootTests : Play
{
    // Boots through the game's own start (as player/Program.cs does) and taps Play on the loading screen if it asks for it.
    static void Boot()
    {
        SceneManager.LoadScene(0);
        Frames(5);
        GameObject play = GameObject.Find("Play");
        if (play) UICamera.Notify(play, "OnClick", null);
        Frames(10);
    }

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
}
