using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The player's car on the open world's roads: driving it, what it picks and breaks, its trunk and its upgrade, reached from the boot with the scenes' buttons.
public class CarTests : Play
{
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
    public void ABlueprintPickedOnTheRoadPausesTheGameUntilItsCardIsOpenedAndContinuedAndIsGoneUntilTheNextDay()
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

        // picked, it is gone until the next day (the testing panel's)
        Hold("Brake", 4f);
        Assert.Equal(1f, Time.timeScale);
        Tap("PauseButton");
        Tap("BtTesting");
        Tap("BtTestNextDay");
        Tap("BtContinue");
        Hold("Gas", 5f);
        TapWhenShown("BtBluePrintContinue", 8f);
        Assert.Equal(blueprints + 2, Balance(CurrencyType.BLUE_PRINT_3));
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

        // a swipe pans the whole map, a pinch out zooms it in: the places farther apart
        Vector2 workshop = OnTheMap("BlipWorkshop"), gasStation = OnTheMap("BlipGasStation_1");
        Swipe(100, 0);
        Vector2 pan = OnTheMap("BlipWorkshop") - workshop;
        Assert.True(Mathf.Abs(pan.x) > 50 && Mathf.Abs(pan.y) < 0.01f, pan.ToString());
        Assert.True(Vector2.Distance(gasStation + pan, OnTheMap("BlipGasStation_1")) < 0.01f);
        float apart = Vector2.Distance(OnTheMap("BlipWorkshop"), OnTheMap("BlipGasStation_1"));
        Pinch(50);
        Assert.True(Vector2.Distance(OnTheMap("BlipWorkshop"), OnTheMap("BlipGasStation_1")) > apart * 1.2f);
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

    // From the garage's spawn an S to the left puts the car on the line of the three bullseyes (bronze, silver, gold: 5, 10 and 25 badges).
    static void OntoTheBullseyes()
    {
        Hold("Gas", "Left", 1.4f);
        Hold("Gas", "Right", 0.82f);
    }

    [Fact]
    public void BullseyesDrivenThroughFillTheTrunkWhoseClaimClosesItForItsHourEvenAfterARestart()
    {
        FromTheGarage();
        MissionDataPrefs badges = Counting(MissionType.BULLEYE_REWARD_COUNT);
        CarTrunkChronometer trunk = Singleton<ManagerCarLoader>.instance.selectedCarInfo.carTrunkChronometer;
        OntoTheBullseyes();
        Hold("Gas", 4f);
        // level 1 of car 1 holds 30 badges; the mission counts all 40
        Assert.Equal(30, trunk.amount);
        Assert.Equal(40, badges.currentValue);
        Assert.False(GameObject.Find("Bulleye_3"));

        // the full trunk's tutorial leads to the garage, where its claim closes it for the hour of its level
        Tap("BtTutoClaimTrunk");
        Tap("BtTrunkGarage");
        Frames(5f);
        TapWhenShown("BtTutoTrunkComplete");
        Tap("wdClaimsButton");
        Frames(0.5f);
        Assert.Equal(300, Balance(CurrencyType.HARD_CURRENCY));
        Restart();

        Boot();
        Tap("BtGarage");
        Assert.True(GameObject.Find("lbTimeLeft"));
        Tap("BtDrive");
        Frames(5f);
        trunk = Singleton<ManagerCarLoader>.instance.selectedCarInfo.carTrunkChronometer;
        OntoTheBullseyes();
        Hold("Gas", 1.2f);
        Assert.False(GameObject.Find("Bulleye_1"));
        Assert.Equal(0, trunk.amount);
        // the rest of the hour, as ManagerTime hands it on: the silver one goes in
        trunk.AddTime(trunk.timeLeft);
        Hold("Gas", 1.8f);
        Assert.Equal(10, trunk.amount);
    }

    [Fact]
    public void TheCarUpgradedInTheGarageIsDrivenWithItsNewLevel()
    {
        Boot();
        Singleton<ManagerBilling>.instance.Give(CurrencyType.HARD_CURRENCY, 500);
        Tap("BtGarage");
        Tap("BtUpgradeCar");
        Tap("BtDrive");
        Frames(5f);
        // level 2's share of the upgrades (level 1's is 100 / 3 %)
        Assert.Equal(200f / 3 / 100, Singleton<ManagerCarLoader>.instance.selectedCarStatus.upgradeManager.upgradeValue, 3);
    }
}
