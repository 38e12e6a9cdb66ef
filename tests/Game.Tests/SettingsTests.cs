using UnityEngine;
using Xunit;

// The settings, the system pop-ups, the tutorial, cross-promo and the testing panels, reached with the scenes' buttons.
public class SettingsTests : Play
{
    static bool Shown(string name) { return GameObject.Find(name) != null; }

    static void BackKey()
    {
        Input.SimulateKeyDown(KeyCode.Escape);
        Frames(0.1f);
    }

    [Fact]
    public void TheBackKeyClosesTheLastScreenThenOpensTheExitPopUpAndClosesItAgain()
    {
        Boot();
        Tap("BtSettings");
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
}
