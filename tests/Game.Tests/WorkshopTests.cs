using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The workshop: a part of the car tapped, a tone and a colour picked, paid and applied; an unpaid colour left; the free view.
public class WorkshopTests : Play
{

    static string BodyPaint(CarStatus car) { return car.colorApplyConfiguration.meshbody[0].sharedMaterials[0].name; }

    static CarStatus WorkshopCar() { return GUIControllerWorkshop.instance.carStatus; }

    // From the main menu to the workshop, the body's paints shown
    static void PaintTheBody()
    {
        Tap("BtGarage");
        TapWhenShown("BtWorkshop");
        TapWhenShown("PartBody");
        Frames(0.1f);
    }

    [Fact]
    public void AToneAndAColourPaidAndAppliedAreOnTheDrivenCarAndKeptAfterARestart()
    {
        Boot();
        Singleton<ManagerBilling>.instance.Give(CurrencyType.HARD_CURRENCY, 1000);
        PaintTheBody();
        Assert.Equal("Body_White", BodyPaint(WorkshopCar()));
        // the basic tone first: the factory's white, red and blue
        Assert.Equal(3, GUIControllerWorkshop.instance.wdColorPickerGrid.GetChildList().Count);
        Assert.True(Shown("BtBody_Red"));

        Tap("Bttone_metal");
        Assert.False(Shown("BtBody_Red"));
        Tap("BtBody_Silver");
        // tried on the car before paying
        Assert.Equal("Body_Silver", BodyPaint(WorkshopCar()));
        Assert.False(Shown("ApplyButton"));
        Assert.Equal("200", GUIControllerWorkshop.instance.lbPayButton.text);
        Tap("PayButton");
        Assert.Equal(800, Balance(CurrencyType.HARD_CURRENCY));
        Assert.False(Shown("PayButton"));
        Tap("ApplyButton");
        Assert.False(Shown("ApplyButton"));

        Tap("BtWorkshopDrive");
        Frames(5f);
        Assert.Equal("2Game", SceneManager.GetActiveScene().name);
        Assert.Equal("Body_Silver", BodyPaint(Singleton<ManagerCarLoader>.instance.selectedCarStatus));

        Restart();
        Boot();
        Tap("BtGarage");
        Frames(1f);
        Assert.Equal("Body_Silver", BodyPaint(GUIControllerGarage.instance.GetSelectedCarInfo().currentCarStatus));
        Assert.Equal(800, Balance(CurrencyType.HARD_CURRENCY));
    }

    [Fact]
    public void LeavingAnUnpaidColourWarnsAndDiscardingPutsTheOldColourBack()
    {
        Boot();
        PaintTheBody();
        Tap("BtBody_Red");
        Assert.Equal("Body_Red", BodyPaint(WorkshopCar()));

        Tap("BtWorkshopBack");
        Assert.True(Shown("PnLostLastChanges"));
        Assert.Equal("300", GUIControllerWorkshop.instance.lbElementPrice.text);
        // too few coins to keep it: the not-enough panel, nothing paid
        Tap("BtApplyChanges");
        Assert.True(Shown("PnHCNotEnought(Clone)"));
        Tap("BtCancelHC");
        Frames(0.1f);
        Assert.False(Shown("PnLostLastChanges"));
        Assert.Equal(PurchaseStatus.NotPurchase, GameObject.Find("Body_Red").GetComponent<ColorInfo>().status);

        Tap("BtWorkshopBack");
        Tap("BtDiscardChanges");
        Assert.False(Shown("PnLostLastChanges"));
        Assert.Equal("Body_White", BodyPaint(WorkshopCar()));
        Assert.True(Shown("PnCarPartSelection"));
        Assert.False(Shown("PnCarPainting"));
    }

    [Fact]
    public void TheFreeViewTurnsAroundTheCarAndBackKeepsTheColourTriedForSale()
    {
        Boot();
        PaintTheBody();
        Tap("BtBody_Blue");
        TapWhenShown("FreeViewButton");
        Assert.True(Shown("PnFreeView"));
        Assert.False(Shown("PnCarPainting"));
        // a swipe turns the camera around the car, at the same distance; a pinch out brings it nearer
        Transform camera = GameObject.Find("FreeViewCamera").transform;
        Vector3 car = GameObject.Find("CarSpawnPoint").transform.position, before = camera.position - car;
        Swipe(200, 0);
        Assert.True(Vector3.Angle(before, camera.position - car) > 30, (camera.position - car).ToString());
        Assert.Equal(before.magnitude, (camera.position - car).magnitude, 2);
        Pinch(50);
        Assert.True(camera.GetComponent<Camera>().fieldOfView < 55, camera.GetComponent<Camera>().fieldOfView.ToString());
        // scaled by the screen's diagonal, 50 pixels are a short pinch: about 10 degrees nearer, not the nearest view (30)
        Assert.True(camera.GetComponent<Camera>().fieldOfView > 45, camera.GetComponent<Camera>().fieldOfView.ToString());

        Tap("BtWorkshopBack");
        Assert.False(Shown("PnFreeView"));
        Assert.True(Shown("PnCarPainting"));
        Assert.True(Shown("PayButton"));
        Assert.Equal("Body_Blue", BodyPaint(WorkshopCar()));
    }
}
