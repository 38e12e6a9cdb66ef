using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Object = UnityEngine.Object;

// The player's car: driving it, its trunk, its upgrades and its paint, through the handlers the game's buttons call.
public class CarTests : Play
{
    GameObject prefabs;
    CarInfo carInfo;
    ColorInfo white, red, blue, windowDark, rimGold;

    // Every widget field of a GUI component gets a widget of its own.
    static void Widgets(Component gui)
    {
        foreach (var field in gui.GetType().GetFields())
            if (typeof(UIWidget).IsAssignableFrom(field.FieldType) || typeof(UIPanel).IsAssignableFrom(field.FieldType) || field.FieldType == typeof(UIGrid))
                field.SetValue(gui, W<Component>(field.Name, gui.transform).gameObject.AddComponent(field.FieldType));
    }

    // The persistent managers of the start scene, the paints of the workshop and the player's first car (ID 1 of the data); offline, so time moves only when told.
    void Managers()
    {
        SceneManager.LoadScene("Empty");
        Frames(0.05f);
        prefabs = new GameObject("Prefabs");
        prefabs.SetActive(false);
        Object.DontDestroyOnLoad(prefabs);
        var root = new GameObject("Managers").transform;
        Object.DontDestroyOnLoad(root.gameObject);

        POIsMap pois = ScriptableObject.CreateInstance<POIsMap>();
        pois.poisGarageInfo.Add(new POIGarageInfo());
        Obj<RemoteConfiguration>("RemoteConfiguration", null, root);
        Singleton<RemoteConfiguration>.instance.adplacementWorkshopEnter = false;
        Obj<BackButton>("BackButton", null, root);
        Obj<ManagerScenes>("ManagerScenes", m => { m.gameObject.AddComponent<SceneLoader>(); m.poisMap = pois; }, root);
        Obj<ManagerPlayerPrefs>("ManagerPlayerPrefs", null, root);
        Obj<AutoSave>("AutoSave", null, root);
        Obj<ManagerPlayerSettigns>("ManagerPlayerSettigns", null, root);
        Obj<EconomyManager>("EconomyManager", null, root);
        Obj<ManagerBilling>("ManagerBilling", null, root);
        Obj<ManagerAnalitycs>("ManagerAnalitycs", a => a.mustShow = false, root);
        Obj<GUIUtils>("GUIUtils", null, root);
        Obj<ManagerTime>("ManagerTime", t => t.GetComponent<InternetTimeUtility>().enabled = false, root);
        Obj<ManagerBulleye>("ManagerBulleye", null, root);
        Audio(root);
        Obj<ManagerWorkshop>("ManagerWorkshop", m =>
        {
            white = Paint("Body_White", m.transform);
            red = Paint("Body_Red", m.transform);
            blue = Paint("Body_Blue", m.transform);
            m.bodyRange.tone = new[] { new ColorToneInfo { nameTone = "tone_basic", background = new[] { white, red, blue } } };
            windowDark = Paint("Window_Dark", m.transform);
            rimGold = Paint("Rim_Gold", m.transform);
            m.WindScreenRange.tone = new[] { new ColorToneInfo { nameTone = "tone_dark", background = new[] { windowDark } } };
            m.WheelCoverRange.tone = new[] { new ColorToneInfo { nameTone = "tone_gold", background = new[] { rimGold } } };
        }, root);

        GameObject driveable = PlayerCarPrefab(prefabs), dummy = DummyCarPrefab();
        Obj<ManagerCarInfo>("ManagerCarInfo", m =>
        {
            carInfo = Obj<CarInfo>("Car1", c =>
            {
                c.ID = 1;
                c.driveableCar = driveable;
                c.dummyCar = dummy;
                c.carProgress = c.gameObject.AddComponent<CarProgressController>();
                c.carPerformanceConfiguration = c.gameObject.AddComponent<CarPerformanceConfiguration>();
                c.carPerformanceConfiguration.maxIR = 100;
                c.carTrunkChronometer = c.gameObject.AddComponent<CarTrunkChronometer>();
                c.carVisualsConfiguration = c.gameObject.AddComponent<CarVisualConfiguration>();
                CarColorConfiguration colors = c.gameObject.AddComponent<CarColorConfiguration>();
                colors.defaultColors = new CarColorsInfo(white, windowDark, rimGold);
                c.carVisualsConfiguration.colorConfiguration = colors;
            }, m.transform);
            m.cars.Add(carInfo);
        }, root);
        Obj<ManagerCarLoader>("ManagerCarLoader", null, root);
        Frames(0.2f);
    }

    // The car shown in the workshop, painted as the player's.
    GameObject DummyCarPrefab()
    {
        var go = new GameObject("DummyCar");
        go.transform.SetParent(prefabs.transform, false);
        var status = go.AddComponent<CarStatus>();
        status.carID = 1;
        status.dummy = true;
        status.colorApplyConfiguration = CarPaint(go);
        go.AddComponent<CarDummyInfo>().dummyCarStatus = status;
        return go;
    }

    static string BodyPaint(CarStatus car) { return car.colorApplyConfiguration.meshbody[0].sharedMaterials[0].name; }

    // The game scene: its logic places the car at its spawn point.
    CarStatus GameScene()
    {
        Obj<Scene2GameLogic>("Scene2GameLogic", s => s.AditiveScenes = new AditiveScene[0]);
        Frames(0.2f);
        return Singleton<ManagerCarLoader>.instance.selectedCarStatus;
    }

    static GUIDriveButtons DriveButton(GUIDriveButtons.CarFeature feature)
    {
        return Obj<GUIDriveButtons>(feature.ToString(), b => b.carFeature = feature);
    }

    [Fact]
    public void HoldingTheAcceleratorRaisesTheCarsSpeedAsDriveInputFeedsTheVehicle()
    {
        Managers();
        CarStatus car = GameScene();
        GUIDriveButtons gas = DriveButton(GUIDriveButtons.CarFeature.GAS);
        Frames(0.1f);

        gas.gameObject.SendMessage("OnPress", true);
        Frames(1f);
        float afterOneSecond = car.GetCurrentVelocity();
        Frames(1f);
        Assert.True(afterOneSecond > 1f);
        Assert.True(car.GetCurrentVelocity() > afterOneSecond);
        Assert.True(car.transform.position.z > 1f);

        gas.gameObject.SendMessage("OnPress", false);
        float released = car.GetCurrentVelocity();
        Frames(1f);
        Assert.True(car.GetCurrentVelocity() < released);
    }

    [Fact]
    public void BlockedDriveButtonsLeaveTheCarStill()
    {
        Managers();
        CarStatus car = GameScene();
        GUIDriveButtons gas = DriveButton(GUIDriveButtons.CarFeature.GAS);
        Frames(0.1f);

        gas.BlockInputs();
        gas.gameObject.SendMessage("OnPress", true);
        Frames(1f);
        Assert.Equal(0f, car.GetCurrentVelocity());

        gas.UnblockInputs();
        gas.gameObject.SendMessage("OnPress", true);
        Frames(1f);
        Assert.True(car.GetCurrentVelocity() > 1f);
    }

    [Fact]
    public void ACarLeftOverturnedOffersTheRespawnButtonWhichSetsItUpright()
    {
        Managers();
        CarStatus car = GameScene();
        GUIRespawnCar respawn = Obj<GUIRespawnCar>("Respawn", r =>
        {
            r.reSpawnButton = W<UIWidget>("Button", r.transform);
            r.tweenAlpha = r.gameObject.AddComponent<TweenAlpha>();
            r.tweenAlphaIcon = r.gameObject.AddComponent<TweenAlpha>();
            r.tweenScale = r.gameObject.AddComponent<TweenScale>();
        });
        respawn.reSpawnButton.gameObject.SetActive(false);

        car.transform.rotation = Quaternion.Euler(0, 90, 180);
        Frames(2f);
        Assert.False(respawn.reSpawnButton.gameObject.activeSelf);
        Frames(1.5f);
        Assert.True(respawn.reSpawnButton.gameObject.activeSelf);

        respawn.ReSpawnPlayerCar();
        Frames(0.5f);
        Assert.False(respawn.reSpawnButton.gameObject.activeSelf);
        Assert.Equal(1f, car.transform.up.y, 3);
        Assert.Equal(90f, car.transform.eulerAngles.y, 1);
    }

    // The trunk panel of the garage with its claim buttons.
    static GUIWdCarTrunkMain TrunkPanel()
    {
        return Obj<GUIWdCarTrunkMain>("WdCarTrunk", t =>
        {
            Widgets(t);
            t.lbClaimRewardAmount.gameObject.AddComponent<TweenScale>();
        });
    }

    static void PickBullseye(BulleyesRewardType type)
    {
        Singleton<ManagerBulleye>.instance.PickBulleye(Obj<BulleyeInfo>("Bullseye", b => b.type = type));
    }

    [Fact]
    public void BullseyesFillTheTrunkAndItsClaimGivesCoinsThenItOpensAgainWithTime()
    {
        Managers();
        CarTrunkChronometer trunk = carInfo.carTrunkChronometer;
        int full = 0, available = 0;
        CarTrunkChronometer.CarTrunkFullCallBack onFull = () => full++;
        CarTrunkChronometer.CarTrunkAvailableCallBack onAvailable = c => available++;
        CarTrunkChronometer.OnCarTrunkFull += onFull;
        CarTrunkChronometer.OnCarTrunkAvailable += onAvailable;
        try
        {
            // Level 1 of car 1: 300 coins of capacity, 10 coins a badge
            Assert.Equal(30, trunk.trunk.size);
            PickBullseye(BulleyesRewardType.GOLD);
            PickBullseye(BulleyesRewardType.GOLD);
            PickBullseye(BulleyesRewardType.BRONZE);
            Assert.Equal(30, trunk.amount);
            Assert.True(trunk.IsFull());
            Assert.Equal(1, full);

            GUIWdCarTrunkMain panel = TrunkPanel();
            Frames(0.1f);
            Assert.True(panel.wdClaimsButton.gameObject.activeSelf);
            Assert.Equal("300", panel.lbClaimRewardAmount.text);
            panel.Claim();
            Frames(0.5f);
            Assert.Equal(300, Balance(CurrencyType.HARD_CURRENCY));
            Assert.Equal(0, trunk.amount);
            Assert.True(panel.wdTimer.gameObject.activeSelf);

            // Closed for the hour of its level: badges don't go in
            PickBullseye(BulleyesRewardType.SILVER);
            Assert.Equal(0, trunk.amount);
            trunk.AddTime(3599);
            Assert.Equal(0, available);
            trunk.AddTime(1);
            Assert.Equal(1, available);
            Assert.True(panel.wdProgress.gameObject.activeSelf);
            Assert.False(panel.wdClaimsButton.gameObject.activeSelf);
            PickBullseye(BulleyesRewardType.SILVER);
            Assert.Equal(10, trunk.amount);
        }
        finally
        {
            CarTrunkChronometer.OnCarTrunkFull -= onFull;
            CarTrunkChronometer.OnCarTrunkAvailable -= onAvailable;
        }
    }

    [Fact]
    public void TheTrunkKeepsItsBadgesAndItsCountdownAfterARestart()
    {
        Managers();
        PickBullseye(BulleyesRewardType.SILVER);
        TrunkPanel().Claim();
        Frames(0.5f);
        carInfo.carTrunkChronometer.AddTime(600);
        Restart();

        Managers();
        Assert.Equal(0, carInfo.carTrunkChronometer.amount);
        Assert.Equal(3000f, carInfo.carTrunkChronometer.timeLeft);
        Assert.Equal(100, Balance(CurrencyType.HARD_CURRENCY));
    }

    [Fact]
    public void UpgradingTheCarPaysThePriceOfTheDataAndTheDrivenCarGetsTheUpgrade()
    {
        Managers();
        CarStatus car = GameScene();
        Assert.Equal(100f / 3 / 100, car.upgradeManager.upgradeValue, 3);
        Singleton<ManagerBilling>.instance.Give(CurrencyType.HARD_CURRENCY, 700);
        var upgrade = Obj<GUIWdCarUpgradeController>("WdCarUpgrade", u =>
        {
            u.lblIconTitle = W<UILabel>("Title", u.transform);
            u.lblIconButton = W<UILabel>("Button", u.transform);
            u.lblIconButton.gameObject.AddComponent<TweenPosition>();
        });
        upgrade.UpdateInfo(carInfo);

        // From level 1 of car 1 (rank 1): 500 coins
        upgrade.Upgrade();
        Frames(0.1f);
        Assert.Equal(2, carInfo.carProgress.level);
        Assert.Equal(200, Balance(CurrencyType.HARD_CURRENCY));
        Assert.Equal(200f / 3 / 100, car.upgradeManager.upgradeValue, 3);
    }
}
