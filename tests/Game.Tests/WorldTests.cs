using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The scenes reached from the main menu: the open world, the workshop and the map, through the handlers of the game's buttons.
public class WorldTests : Play
{
    static void Loaded(string scene) { Assert.True(SceneManager.GetSceneByName(scene).isLoaded, scene + " not loaded"); }

    [Fact]
    public void FromTheMainMenuToTheGameTheWorkshopAndTheMapAndBack()
    {
        // the first boot: the loading screen of the start waits for the player's tap on Play
        SceneManager.LoadScene(0);
        Frames(5f);
        UICamera.Notify(GameObject.Find("Play"), "OnClick", null);
        Frames(10f);
        Loaded("1MainMenu");

        GUIControllerMainMenu.instance.GoToGarage();
        Frames(0.5f);
        GUIControllerGarage.instance.GoToGame();
        Frames(5f);
        Assert.Equal("2Game", SceneManager.GetActiveScene().name);
        Assert.NotNull(Scene2GameLogic.instance);
        Assert.NotNull(Singleton<ManagerCarLoader>.instance.selectedCarTransform);
        Assert.Null(Object.FindObjectOfType<LoadingScene>());
        GUIControllerGame.instance.OnPause();
        Frames(0.5f);
        GUIControllerGame.instance.guiPnPause.Map();
        Frames(3f);
        Loaded("MapAditive");
        Assert.NotNull(Object.FindObjectOfType<GUIPnMapController>());
        Singleton<BackButton>.instance.ExecuteBackButtonAction();
        Frames(1f);
        Assert.False(SceneManager.GetSceneByName("MapAditive").isLoaded);
        GUIControllerGame.instance.guiPnPause.BackToMenu();
        Frames(5f);
        Assert.Equal("1MainMenu", SceneManager.GetActiveScene().name);

        GUIControllerMainMenu.instance.GoToGarage();
        Frames(0.5f);
        GUIControllerGarage.instance.OpenMap();
        Frames(3f);
        Loaded("MapAditive");
        Singleton<BackButton>.instance.ExecuteBackButtonAction();
        Frames(1f);
        GUIControllerGarage.instance.GoToWorkshop();
        Frames(5f);
        Assert.Equal("4Workshop", SceneManager.GetActiveScene().name);
        Assert.NotNull(GUIControllerWorkshop.instance.carStatus);
        GUIControllerWorkshop.instance.CarPartClicked(GUIControllerWorkshop.instance.carPartBodyButton);
        Frames(1f);
        Assert.Equal(3, GUIControllerWorkshop.instance.wdColorPickerGrid.GetChildList().Count);
        GUIControllerWorkshop.instance.OpenMap();
        Frames(3f);
        Loaded("MapAditive");
        Singleton<BackButton>.instance.ExecuteBackButtonAction();
        Frames(1f);
        GUIControllerWorkshop.instance.OpenGarage();
        Frames(5f);
        Assert.Equal("1MainMenu", SceneManager.GetActiveScene().name);
        Assert.NotNull(GUIControllerMainMenu.instance);
    }
}
