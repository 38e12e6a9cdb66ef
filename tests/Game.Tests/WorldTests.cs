using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The scenes reached from the main menu: the open world, the workshop and the map, through the game's buttons.
public class WorldTests : Play
{
    static void Loaded(string scene) { Assert.True(SceneManager.GetSceneByName(scene).isLoaded, scene + " not loaded"); }

    [Fact]
    public void FromTheMainMenuToTheGameTheWorkshopAndTheMapAndBack()
    {
        Boot();
        Loaded("1MainMenu");

        Tap("BtGarage");
        // a quick second tap loads the game once
        Tap("BtDrive");
        Tap("BtDrive");
        Frames(5f);
        Assert.Single(log, l => l.StartsWith("Log: Scene loaded: 2Game"));
        // the first game's tutorial
        Tap("BtTutoIngameComplete");
        Assert.Equal("2Game", SceneManager.GetActiveScene().name);
        Assert.NotNull(Scene2GameLogic.instance);
        Assert.NotNull(Singleton<ManagerCarLoader>.instance.selectedCarTransform);
        Assert.Null(Object.FindObjectOfType<LoadingScene>());
        Tap("PauseButton");
        Tap("BtPauseMap");
        Frames(3f);
        Loaded("MapAditive");
        Assert.NotNull(Object.FindObjectOfType<GUIPnMapController>());
        Tap("BtCloseMap");
        Frames(1f);
        Assert.False(SceneManager.GetSceneByName("MapAditive").isLoaded);
        Tap("PauseButton");
        Tap("BtBackToMenu");
        Frames(5f);
        Assert.Equal("1MainMenu", SceneManager.GetActiveScene().name);

        Tap("BtGarage");
        Tap("BtGarageMap");
        Frames(3f);
        Loaded("MapAditive");
        Tap("BtCloseMap");
        Frames(1f);
        Assert.False(SceneManager.GetSceneByName("MapAditive").isLoaded);
        Tap("BtWorkshop");
        Frames(5f);
        Assert.Equal("4Workshop", SceneManager.GetActiveScene().name);
        Assert.NotNull(GUIControllerWorkshop.instance.carStatus);
        Tap("BtWorkshopMap");
        Frames(3f);
        Loaded("MapAditive");
        Tap("BtCloseMap");
        Frames(1f);
        Assert.False(SceneManager.GetSceneByName("MapAditive").isLoaded);
        Tap("BtWorkshopGarage");
        Frames(5f);
        Assert.Equal("1MainMenu", SceneManager.GetActiveScene().name);
        Assert.True(GUIControllerMainMenu.instance.isGarageEnable);
    }
}
