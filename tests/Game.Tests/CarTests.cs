using System;
using System.IO;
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

    // The car leaves the workshop onto the lane beside it (x = 50, heading +z): a guard rail, a photo spot, a ramp, a lamp post, a gas station and a wall.
    static Transform FromTheWorkshop()
    {
        Boot();
        Tap("BtGarage");
        TapWhenShown("BtWorkshop");
        TapWhenShown("BtWorkshopDrive");
        Frames(5f);
        return Singleton<ManagerCarLoader>.instance.selectedCarTransform;
    }

    static Transform FromTheGarage()
    {
        Boot();
        Tap("BtGarage");
        Tap("BtDrive");
        Frames(5f);
        return Singleton<ManagerCarLoader>.instance.selectedCarTransform;
    }

    // A mission of that type in play, as a slot holds it, so that what the car does shows in its progress.
    static MissionDataPrefs Counting(MissionType type)
    {
        MissionsManager missions = Singleton<MissionsManager>.instance;
        Mission mission = missions.missionPool.First(m => m.missionData.mission == type);
        mission.missionDataPrefs.state = MissionState.IN_PROGRESS;
        mission.AssignSlot(missions.slot1);
        missions.missionRecorder.RemoveActiveMission(mission);
        missions.missionRecorder.AddActiveMission(mission);
        return mission.missionDataPrefs;
    }

    // Fingers held on two drive buttons at once.
    static void Hold(string first, string second, float seconds)
    {
        UICamera.Notify(GameObject.Find(second), "OnPress", true);
        Hold(first, seconds);
        UICamera.Notify(GameObject.Find(second), "OnPress", false);
    }

    [Fact]
    public void TheLaneBesideTheWorkshopScratchesJumpsBreaksALampPostAndTheGasStationRepairsTheDamage()
    {
        Transform car = FromTheWorkshop();
        MissionDataPrefs scratches = Counting(MissionType.SCRATCH_COUNT), jumps = Counting(MissionType.JUMP_COUNT), lamps = Counting(MissionType.DESTROY_BREAKABLES), repairs = Counting(MissionType.REPAIR_CAR);
        VehicleDamage damage = car.GetComponent<VehicleDamage>();

        Hold("Gas", 5.6f);
        Assert.Equal(1, scratches.currentValue);
        Assert.Equal(1, jumps.currentValue);
        Assert.Equal(1, lamps.currentValue);
        Assert.NotNull(GameObject.Find("LampPost_1/Pole").GetComponent<Rigidbody>());
        Assert.True(damage.damage > 0f);
        Hold("Gas", 1.5f);
        Assert.Equal(0f, damage.damage);
        Assert.Equal(MissionState.COMPLETED, repairs.state);
    }

    [Fact]
    public void ACarStuckAgainstAWallOffersTheRespawnButtonWhichSetsItBackOnTheRoad()
    {
        Transform car = FromTheWorkshop();
        Hold("Gas", 8f);
        Assert.False(GameObject.Find("RespawnButton"));
        Frames(3f);
        Vector3 stuck = car.position;

        Tap("RespawnButton");
        Assert.Equal(stuck.y + 1f, car.position.y, 2);
        Assert.Equal(stuck.z, car.position.z, 2);
        Frames(0.5f);
        Assert.False(GameObject.Find("RespawnButton"));
    }

    [Fact]
    public void ABurnoutAndADriftAreCounted()
    {
        Transform car = FromTheGarage();
        MissionDataPrefs burnouts = Counting(MissionType.BURNOUT_TIME_AT_ONCE), drifts = Counting(MissionType.DRIFT_DISTANCE);

        Hold("Gas", "Brake", 3.5f);
        Frames(0.1f);
        Assert.True(car.position.z < 6f, car.position.z.ToString());
        Assert.Equal(MissionState.COMPLETED, burnouts.state);
        Hold("Gas", 3f);
        Assert.Equal(0f, drifts.currentValue);
        Hold("Right", "Handbrake", 1f);
        Assert.True(drifts.currentValue > 5f, drifts.currentValue.ToString());
    }

    [Fact]
    public void ABlueprintPickedOnTheRoadPausesTheGameUntilItsCardIsOpenedAndContinued()
    {
        FromTheGarage();
        Tap("PauseButton");
        Tap("BtPauseMap");
        Frames(3f);
        TapBlip("BlipGasStation_1");
        Tap("BtFreeFastTravel");
        Frames(5f);
        int blueprints = Balance(CurrencyType.BLUE_PRINT_3);
        Hold("Gas", 3f);
        Frames(1f);
        Assert.Equal(0f, Time.timeScale);

        TapWhenShown("BtBluePrintContinue", 8f);
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(blueprints + 1, Balance(CurrencyType.BLUE_PRINT_3));
        Assert.False(GameObject.Find("BluePrintCard"));
    }

    [Fact]
    public void APhotoSpotOpensThePhotoModeWhosePhotoIsRewardedCountedAndSaved()
    {
        FromTheWorkshop();
        MissionDataPrefs photos = Counting(MissionType.PHOTO_COUNTER);
        int coins = Balance(CurrencyType.HARD_CURRENCY);
        Hold("Gas", 2f);
        Hold("Handbrake", 2f);

        TapWhenShown("BtPhotoMode");
        TapWhenShown("PhotoButton");
        Frames(0.1f);
        Assert.Equal(coins + 100, Balance(CurrencyType.HARD_CURRENCY));
        Assert.Equal(1, photos.currentValue);
        Assert.True(Singleton<ManagerPlayerProgress>.instance.photos.GetPhotoById("PHOTO_2").completed);
        TapWhenShown("SaveButton");
        Frames(5f);
        Assert.False(SceneManager.GetSceneByName("PhotoTrial").isLoaded);
        Assert.Single(Directory.GetFiles(Path.Combine(dataDir, "CDSDPhoto"), "*.png"));
        Assert.Equal(1, Singleton<ManagerPlayerProgress>.instance.photos.PhotosCompleted());
    }

    [Fact]
    public void TheHUDsFreePhotoIsTakenWithoutTheHUDThenSavedAndShared()
    {
        FromTheGarage();
        Tap("BtFreePhoto");
        Tap("BtTakeFreePhoto");
        Frames(0.5f);
        Assert.False(GameObject.Find("HUD"));

        Tap("BtSaveFreePhoto");
        Assert.True(GameObject.Find("SaveSuccess"));
        Assert.Single(Directory.GetFiles(Path.Combine(dataDir, "CDSDPhoto"), "*.png"));
        Tap("BtShareFreePhoto");
        Tap("BtCloseFreePhoto");
        Assert.True(GameObject.Find("HUD"));
        Assert.False(GameObject.Find("FreePhoto"));
    }

    // A finger on a blip of the map (Unity UI): the touch, then the pointer up.
    static void TapBlip(string name)
    {
        HedgehogTeam.EasyTouch.EasyTouch.RaiseTouchStart(new HedgehogTeam.EasyTouch.Gesture());
        foreach (var handler in GameObject.Find(name).GetComponents<UnityEngine.EventSystems.IPointerUpHandler>())
            handler.OnPointerUp(new UnityEngine.EventSystems.PointerEventData(UnityEngine.EventSystems.EventSystem.current));
    }

    static Vector2 OnTheMap(string blip) { return GameObject.Find(blip).transform.localPosition; }

    [Fact]
    public void TheMinimapFollowsTheCarAndTheMapShowsEachPlaceAndPhotoSpotWhereItIsFromTheCar()
    {
        Transform car = FromTheGarage();
        Hold("Gas", 2f);
        Hold("Right", 0.5f);
        Assert.True(Vector3.Distance(car.position, GameObject.Find("MinimapTarget").transform.position) < 0.01f);
        Assert.True(Vector3.Angle(car.forward, GameObject.Find("MinimapTarget").transform.forward) < 0.01f);

        Tap("PauseButton");
        Tap("BtPauseMap");
        Frames(3f);
        Vector3 at = car.position;
        Assert.True(Vector2.Distance(new Vector2(50 - at.x, -at.z), OnTheMap("BlipWorkshop")) < 0.01f, OnTheMap("BlipWorkshop").ToString());
        Assert.True(Vector2.Distance(new Vector2(-40 - at.x, 60 - at.z), OnTheMap("BlipGasStation_1")) < 0.01f);
        Assert.True(Vector2.Distance(new Vector2(30 - at.x, -80 - at.z), OnTheMap("BlipPhoto_1")) < 0.01f);
        Assert.True(Vector2.Distance(new Vector2(50 - at.x, 30 - at.z), OnTheMap("BlipPhoto_2")) < 0.01f);
        Assert.Equal("0 / 2", GameObject.Find("PhotosEntry").GetComponent<GUIWdPhotosEntry>().lbProgress.text);
    }

    [Fact]
    public void WithNoTicketsAChallengeOnTheMapOpensTheRefillPopUpWhoseContinueGoesBackToTheDrive()
    {
        FromTheGarage();
        Singleton<ManagerBilling>.instance.Buy((DoPurchase)null, new Price(Balance(CurrencyType.TICKET_CURRENCY), CurrencyType.TICKET_CURRENCY));
        // the challenges of the day ask for no car
        var challenges = Singleton<ManagerChallengeChronometer>.instance.managerData.availablesChallenges;
        foreach (string id in challenges.Keys.ToList()) challenges[id] = -1;
        Tap("PauseButton");
        Tap("BtPauseMap");
        Frames(3f);
        TapBlip("BlipChallenge_1");
        Tap("BtChallengeFastTravel");
        Frames(0.5f);

        Assert.Equal("0/5", GameObject.Find("PnTicketTimer(Clone)/TicketsAmount").GetComponent<UILabel>().text);
        Tap("BtRefillTicketsPopUp");
        Frames(1f);
        Assert.Equal(0, Balance(CurrencyType.TICKET_CURRENCY));
        Tap("BtTicketsContinue");
        Frames(0.5f);
        Assert.False(GameObject.Find("PnTicketTimer(Clone)"));
        Assert.Equal(1f, Time.timeScale);
        Assert.True(GameObject.Find("HUD"));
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
