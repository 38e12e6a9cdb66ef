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

    // The pause's testing panel puts a mission of that type in the first slot, so that what the car does next shows in its progress
    // (the other slots hold types no test here counts first, so that no other slot shares the mission and counts it twice).
    static MissionDataPrefs Counting(string type)
    {
        Singleton<MissionsManager>.instance.TestUpdateMissionSlot(MissionType.DRIVEN_DISTANCE, 2);
        Singleton<MissionsManager>.instance.TestUpdateMissionSlot(MissionType.CUSTOMIZE_CAR, 3);
        Tap("PauseButton");
        Tap("BtTestingMission");
        Tap("BtTestMission_" + type);
        Tap("BtTestingMission");
        Tap("BtContinue");
        return Singleton<MissionsManager>.instance.slot1.mission.missionDataPrefs;
    }

    // Fingers held on two drive buttons at once.
    static void Hold(string first, string second, float seconds)
    {
        UICamera.Notify(GameObject.Find(second), "OnPress", true);
        Hold(first, seconds);
        UICamera.Notify(GameObject.Find(second), "OnPress", false);
    }

    [Fact]
    public void TheLaneBesideTheWorkshopScratchesJumpsBreaksALampPostAndTheGasStationRepairsTheCar()
    {
        FromTheWorkshop();
        MissionDataPrefs scratches = Counting("SCRATCH_COUNT");
        Hold("Gas", 2.6f);
        Assert.Equal(1, scratches.currentValue);
        MissionDataPrefs jumps = Counting("JUMP_COUNT");
        Hold("Gas", 2.5f);
        Assert.Equal(1, jumps.currentValue);
        MissionDataPrefs lamps = Counting("DESTROY_BREAKABLES");
        Hold("Gas", 0.8f);
        Assert.Equal(1, lamps.currentValue);
        Assert.NotNull(GameObject.Find("LampPost_1/Pole").GetComponent<Rigidbody>());
        MissionDataPrefs repairs = Counting("REPAIR_CAR");
        Hold("Gas", 1.5f);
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
        MissionDataPrefs burnouts = Counting("BURNOUT_TIME_AT_ONCE");
        Hold("Gas", "Brake", 3.5f);
        Frames(0.1f);
        Assert.True(car.position.z < 6f, car.position.z.ToString());
        Assert.Equal(MissionState.COMPLETED, burnouts.state);
        MissionDataPrefs drifts = Counting("DRIFT_DISTANCE");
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
        // the map's gas station takes the car there for free
        Tap("BlipGasStation_1");
        Tap("BtFreeFastTravel");
        Frames(5f);
        Assert.Equal("2Game", SceneManager.GetActiveScene().name);
        Assert.False(SceneManager.GetSceneByName("MapAditive").isLoaded);
        Vector3 at = Singleton<ManagerCarLoader>.instance.selectedCarTransform.position;
        Assert.True(Vector3.Distance(new Vector3(-40, 0.5f, 60), at) < 1f, at.ToString());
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
        MissionDataPrefs photos = Counting("PHOTO_COUNTER");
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

    static Vector2 OnTheMap(string blip) { return GameObject.Find(blip).transform.localPosition; }

    [Fact]
    public void TheDriveButtonsMoveAndTurnTheCarTheMinimapFollowsItAndTheMapShowsEachPlaceAndPhotoSpotWhereItIsFromTheCar()
    {
        Transform car = FromTheGarage();
        Vector3 start = car.position;
        Hold("Gas", 2f);
        Assert.True(Vector3.Distance(start, car.position) > 5f, car.position.ToString());
        Vector3 heading = car.forward;
        Hold("Right", 0.5f);
        Assert.True(Vector3.Angle(heading, car.forward) > 5f, car.eulerAngles.ToString());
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

    // The tickets spent, and the challenges of the day ask for no car.
    static void NoTicketsAndNoCarAsked()
    {
        Singleton<ManagerBilling>.instance.Buy((DoPurchase)null, new Price(Balance(CurrencyType.TICKET_CURRENCY), CurrencyType.TICKET_CURRENCY));
        var challenges = Singleton<ManagerChallengeChronometer>.instance.managerData.availablesChallenges;
        foreach (string id in challenges.Keys.ToList()) challenges[id] = -1;
    }

    [Fact]
    public void WithNoTicketsAChallengeOnTheMapOpensTheRefillPopUpWhoseContinueGoesBackToTheDrive()
    {
        FromTheGarage();
        NoTicketsAndNoCarAsked();
        Tap("PauseButton");
        Tap("BtPauseMap");
        Frames(3f);
        Tap("BlipChallenge_1");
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

    // The refill pop-up closed, tickets come while the garage's map is still open: its challenge is then played
    [Fact]
    public void WithNoTicketsTheGarageMapsChallengeIsPlayedOnceTicketsComeWithTheMapStillOpen()
    {
        Boot();
        NoTicketsAndNoCarAsked();
        Tap("BtGarage");
        Tap("BtGarageMap");
        TapWhenShown("BlipChallenge_1");
        TapWhenShown("BtChallengeFastTravel");
        Frames(0.5f);
        Tap("BtTicketsContinue");
        Tap("BtTesting");
        Tap("BtTestAddTicket");
        Tap("BtTesting");
        Tap("BtChallengeFastTravel");
        TapWhenShown("BtChallengeStart");
        Assert.Equal(4, Balance(CurrencyType.TICKET_CURRENCY));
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
        MissionDataPrefs badges = Counting("BULLEYE_REWARD_COUNT");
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
        Assert.Equal("300", Shown<UILabel>("ClaimReward").text);
        Tap("wdClaimsButton");
        Frames(0.5f);
        Assert.Equal(300, Balance(CurrencyType.HARD_CURRENCY));
        // its buttons give way to the timer
        Assert.Null(GameObject.Find("wdClaimsButton"));
        Assert.Null(GameObject.Find("wdClaimsX2Button"));
        Assert.True(GameObject.Find("lbTimeLeft"));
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
        // level 2's share of the upgrades: one of the three levels above level 1, which has none
        Assert.Equal(100f / 3 / 100, Singleton<ManagerCarLoader>.instance.selectedCarStatus.upgradeManager.upgradeValue, 3);
    }
}
