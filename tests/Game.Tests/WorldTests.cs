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
        Boot();
        Loaded("1MainMenu");

        GUIControllerMainMenu.instance.GoToGarage();
        Frames(0.5f);
        GUIControllerGarage.instance.GoToGame();
        Frames(5f);
        // the first game's tutorial
        Tap("BtTutoIngameComplete");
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
        Tap("PartBody");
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

    [Fact]
    public void TheDriveButtonsHeldMoveAndTurnTheCar()
    {
        Boot();
        Tap("BtGarage");
        Tap("BtDrive");
        Frames(5f);
        Transform car = Singleton<ManagerCarLoader>.instance.selectedCarTransform;
        Vector3 start = car.position;

        Hold("Gas", 3f);
        Assert.True(Vector3.Distance(start, car.position) > 5f, car.position.ToString());
        Vector3 heading = car.forward;
        Hold("Right", 1f);
        Assert.True(Vector3.Angle(heading, car.forward) > 5f, car.eulerAngles.ToString());
    }

    [Fact]
    public void AGasStationOnTheMapTakesTheCarThereForFree()
    {
        Boot();
        GUIControllerMainMenu.instance.GoToGarage();
        Frames(0.5f);
        GUIControllerGarage.instance.GoToGame();
        Frames(5f);
        GUIControllerGame.instance.OnPause();
        GUIControllerGame.instance.guiPnPause.Map();
        Frames(3f);

        Object.FindObjectOfType<BlipInfoGasStation>().Click();
        UICamera.Notify(GameObject.Find("BtFreeFastTravel"), "OnClick", null);
        Frames(5f);
        Assert.Equal("2Game", SceneManager.GetActiveScene().name);
        Assert.False(SceneManager.GetSceneByName("MapAditive").isLoaded);
        Vector3 at = Singleton<ManagerCarLoader>.instance.selectedCarTransform.position;
        Assert.True(Vector3.Distance(new Vector3(-40, 0.5f, 60), at) < 1f, at.ToString());
    }
}
