using UnityEngine;
using Xunit;

public class StartTests : Play
{
    [Fact]
    public void AndroidBackKeyClosesTheLastPopUp()
    {
        new GameObject("BackButton").AddComponent<BackButton>();
        var first = new GameObject("First");
        first.AddComponent<ClosePopUpDestroy>().addDestroyToBackButton = true;
        first.SetActive(false);
        first.SetActive(true);
        var second = new GameObject("Second");
        second.AddComponent<ClosePopUpDestroy>().addDestroyToBackButton = true;
        second.SetActive(false);
        second.SetActive(true);
        Frames(0.1f);

        Input.SimulateKeyDown(KeyCode.Escape);
        Frames(0.1f);

        Assert.True(first);
        Assert.False(second);
    }
}
