using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

// The gymkhanas, their thimblerig and leaderboard, the missions panel and what the car counts for the missions, reached from the boot with the scenes' buttons.
public class ChallengeTests : Play
{

    static GymkhanaChallengeInfo Playing { get { return (GymkhanaChallengeInfo)ChallengeEntryPointController.instance.challengeInfo; } }

    static MissionsManager Missions { get { return Singleton<MissionsManager>.instance; } }

    static int Given(Prize prize)
    {
        bool tickets = prize.prizeType == RoulettePrizeType.TICKETS_X || prize.prizeType == RoulettePrizeType.TICKETS_REFILL;
        return Balance(tickets ? CurrencyType.TICKET_CURRENCY : prize.currencyType);
    }

    [Fact]
    public void AGymkhanaChosenOnThePanelIsPlayedForATicketWonByKnockingItsPropsDownAndItsThimblerigPaysOneOfItsPrizes()
    {
        Boot();
        Missions.TestUpdateMissionSlot(MissionType.DESTROY_BREAKABLES, 1);
        int tickets = Balance(CurrencyType.TICKET_CURRENCY);
        Tap("BtChallenges");
        Assert.Equal("Gymkhana", Object.FindObjectOfType<GUIPnChallengeMain>().challengesArray[1].lbChallengeName.text);
        Tap("BtChallengeRow2");
        Tap("BtChallengePlay");
        TapWhenShown("BtChallengeStart");
        GymkhanaChallengeInfo info = Playing;
        Assert.Equal(Singleton<ManagerChallengeChronometer>.instance.managerData.challengeIds[1], info.playerPrefsKey);
        Assert.Equal(tickets - 1, Balance(CurrencyType.TICKET_CURRENCY));
        Assert.Equal("Gymkhana - " + Localization.Get(info.challengeAuxName), GUI_ChallengeController.instance.lbChallengeName.text);
        var prizes = info.slotsThimblerig.GetRoulettePrizeList();

        Hold("Gas", 3f);
        Frames(60f);
        Assert.True(info.completed);
        Assert.Equal(240, info.scoreInfo.totalPoints);
        // its props are no lamp posts: the mission to break lamp posts counts none
        Assert.Equal(0, Missions.slot1.mission.missionDataPrefs.currentValue);
        // the thimblerig deals the challenge's prizes; the card's one is paid (tickets up to the most the player can hold)
        var thimblerig = Object.FindObjectOfType<ThimblerigController>();
        Assert.Equal(prizes.Select(p => p.name + p.amount), thimblerig.premios.Select(p => p.name + p.amount));
        Frames(5f);
        var before = thimblerig.premios.ToDictionary(p => p, Given);
        Tap("Card1");
        Prize won = thimblerig.premios.Except(thimblerig.premiosAux).Single();
        int paid = before[won] + won.amount, most = Singleton<ManagerTickets>.instance.MAX_ITEMS_SAVED;
        Assert.Equal(won.prizeType == RoulettePrizeType.TICKETS_REFILL ? most : won.prizeType == RoulettePrizeType.TICKETS_X ? System.Math.Min(paid, most) : paid, Given(won));
        Tap("BtThimblerigContinue");
        Assert.True(Shown("PnWin"));
        Assert.Equal("240", GUI_ChallengeController.instance.pnChallengeWin.lbScore.text);
        string scores = File.ReadAllText(Path.Combine(Application.persistentDataPath, "social", "scores.json"));
        Assert.Contains("YOUR_LEADERBOARD_ID_" + info.challengeID, scores);

        // retried for a ticket: the props stand again, and the same drive wins with the same score
        tickets = Balance(CurrencyType.TICKET_CURRENCY);
        Tap("BtChallengeRetry");
        Assert.Equal(tickets - 1, Balance(CurrencyType.TICKET_CURRENCY));
        Tap("BtChallengeStart");
        Hold("Gas", 3f);
        Frames(65f);
        Assert.Equal(240, Playing.scoreInfo.totalPoints);
        Tap("Card1");
        Tap("BtThimblerigContinue");
        Assert.True(Shown("PnWin"));
        Assert.Equal("240", GUI_ChallengeController.instance.pnChallengeWin.lbScore.text);

        Tap("BtChallengeExit");
        Frames(0.5f);
        Assert.Null(ChallengeEntryPointController.instance.challengeInfo);
        Assert.False(Scene2GameLogic.instance.onChallenge);
        Assert.Equal(1f, Time.timeScale);
        Assert.True(Shown("Gas"));

        // saved before the thimblerig's slots were: its best score and completion stay after a restart
        Singleton<ManagerPlayerPrefs>.instance.SetString(info.playerPrefsKey + "_SLOTS", string.Empty);
        Restart();
        Boot();
        info = (GymkhanaChallengeInfo)Singleton<ManagerChallenge>.instance.FindChallengeInfoInstance(info.playerPrefsKey);
        Assert.Equal(240, info.scoreInfo.totalPoints);
        Assert.True(info.completed);
    }

    [Fact]
    public void AGymkhanaWonIsQuitBeforeItsThimblerigsCardIsTaken()
    {
        Boot();
        Tap("BtChallenges");
        Tap("BtChallengePlay");
        TapWhenShown("BtChallengeStart");
        Hold("Gas", 3f);
        Frames(60f);
        Assert.NotNull(Object.FindObjectOfType<GUIPnThimblerigController>());
        Restart();
        Assert.DoesNotContain(log, l => l.StartsWith("Exception"));
    }

    [Fact]
    public void AGymkhanaLostIsRetriedForATicketPausedAndLeft()
    {
        Boot();
        Tap("BtChallenges");
        Tap("BtChallengeRow1");
        Tap("BtChallengePlay");
        TapWhenShown("BtChallengeStart");
        Assert.True(Shown("Gas"));
        Frames(61f);
        Assert.True(Shown("PnLose"));
        Assert.False(Shown("PnThimblerig"));
        Assert.False(Playing.completed);

        Transform car = Singleton<ManagerCarLoader>.instance.selectedCarTransform;
        int tickets = Balance(CurrencyType.TICKET_CURRENCY);
        Tap("BtChallengeRetry");
        Assert.Equal(tickets - 1, Balance(CurrencyType.TICKET_CURRENCY));
        Assert.True(Shown("BtChallengeStart"));
        Assert.False(Shown("Gas"));
        Assert.Equal(GameObject.Find("StartPoint").transform.position, car.position);
        Assert.Equal(1f, car.GetComponent<VehicleParent>().ebrakeInput);

        // paused and back; the pause's retry before the end costs a ticket too
        Tap("BtChallengeStart");
        Tap("PauseButton");
        Assert.False(Shown("Gas"));
        Tap("BtChallengeContinue");
        Assert.True(Shown("Gas"));
        Tap("PauseButton");
        Tap("BtChallengeRetry");
        Assert.Equal(tickets - 2, Balance(CurrencyType.TICKET_CURRENCY));
        Assert.True(Shown("BtChallengeStart"));
        Tap("BtChallengeStart");
        Tap("PauseButton");
        Vector3 exit = GameObject.Find("ExitPoint").transform.position;
        Tap("BtChallengeExit");
        Frames(0.5f);
        Assert.False(Scene2GameLogic.instance.onChallenge);
        Assert.Equal(new Vector2(exit.x, exit.z), new Vector2(car.position.x, car.position.z));
        Assert.True(Shown("Gas"));
    }

    // The day's third challenge asks for a car the player has not got: on the panel and on the map it shows that car and spends no ticket; the pop-up's garage shows the car.
    [Fact]
    public void AChallengeAskingForACarNotUnlockedShowsItOnThePanelAndOnTheMapAndSpendsNoTicket()
    {
        Boot();
        var data = Singleton<ManagerChallengeChronometer>.instance.managerData;
        int locked = data.availablesChallenges[data.challengeIds[2]];
        int tickets = Balance(CurrencyType.TICKET_CURRENCY);
        // the car-deny pop-up shows the car asked for, and no ticket is spent
        void Denied()
        {
            Assert.Equal("CarIconAlpha_" + locked, Object.FindObjectOfType<GUIWdCarDeny>().spCarIcon.spriteName);
            Assert.Equal(tickets, Balance(CurrencyType.TICKET_CURRENCY));
        }
        Tap("BtChallenges");
        Tap("BtChallengeRow3");
        Tap("BtChallengePlay");
        Denied();
        Tap("BtCarDenyClose");
        Frames(0.1f);
        Assert.Null(Object.FindObjectOfType<GUIWdCarDeny>());
        Tap("BtChallenges");

        // the map's challenge, asking for that car too
        foreach (string id in data.availablesChallenges.Keys.ToList()) data.availablesChallenges[id] = locked;
        Tap("BtGarage");
        Tap("BtGarageMap");
        TapWhenShown("BlipChallenge_1");
        POIChallengeInfo poi = Object.FindObjectOfType<BlipChallengeInfo>().poiInfo;
        string name = Localization.Get(Singleton<ManagerChallenge>.instance.FindChallengeInfoInstance(poi.challengeType, poi.challengeID).challengeAuxName);
        Assert.Equal("Gymkhana " + name, Object.FindObjectOfType<GUIWdChallenge>().lbTitle.text);
        TapWhenShown("BtChallengeFastTravel");
        Denied();
        Tap("BtCarDenyGarage");
        Frames(1f);
        Assert.Null(Object.FindObjectOfType<GUIWdCarDeny>());
        Assert.Equal(locked, GUIControllerGarage.instance.GetSelectedCarInfo().ID);
    }

    [Fact]
    public void AGymkhanasComboDoublesAHitOnceItHasLastedAWhile()
    {
        Boot();
        Tap("BtChallenges");
        Tap("BtChallengePlay");
        TapWhenShown("BtChallengeStart");
        // the gas tapped lightly: the props hit about 2 s apart keep the combo, x2 once it has lasted 3 s
        for (int i = 0; i < 16; i++)
        {
            Hold("Gas", 0.15f);
            Frames(0.35f);
        }
        Assert.Equal((80 + 80 + 160).ToString(), GUI_ChallengeController.instance.lbPoints.text);
    }

    [Fact]
    public void TheChallengesLeaderboardOpensAndThePanelCongratulatesOnceAllTheDaysChallengesAreDone()
    {
        Boot();
        Tap("BtChallenges");
        Tap("BtChallengeRow1");
        Tap("BtChallengeLeaderboard");
        Frames(0.5f);
        ChallengeInfo first = Singleton<ManagerChallenge>.instance.FindChallengeInfoInstance(Singleton<ManagerChallengeChronometer>.instance.managerData.challengeIds[0]);
        Assert.Contains(log, l => l.Contains("UI shown for leaderboard YOUR_LEADERBOARD_ID_" + first.challengeID));
        Assert.False(Shown("WdCongratulations"));

        Tap("BtChallenges");
        // the testing panel completes the gymkhanas, the day's challenges among them
        Tap("BtTesting");
        foreach (var gymkhana in Singleton<ManagerChallenge>.instance.gymkhanaChallengeInfo) Tap("BtTestCompleteGymkana");
        Tap("BtTesting");
        Tap("BtChallenges");
        Assert.True(Shown("WdCongratulations"));
        Tap("BtCongratulationsContinue");
        Assert.False(Shown("WdCongratulations"));
    }

    // In the game with a mission of driven distance in the first slot (the others hold other types, so no slot shares its mission).
    static Mission DrivingWithADistanceMission()
    {
        Boot();
        Missions.TestUpdateMissionSlot(MissionType.PHOTO_COUNTER, 2);
        Missions.TestUpdateMissionSlot(MissionType.REPAIR_CAR, 3);
        Missions.TestUpdateMissionSlot(MissionType.DRIVEN_DISTANCE, 1);
        Tap("BtGarage");
        Tap("BtDrive");
        Frames(5f);
        return Missions.slot1.mission;
    }

    static GUIWdMission Panel(MissionSlot slot) { return Object.FindObjectsOfType<GUIWdMission>().Single(w => w.slot == slot); }

    [Fact]
    public void AMissionDrivenToItsEndIsClaimedFromTheMissionsPanelAndItsSlotGetsAnother()
    {
        Mission mission = DrivingWithADistanceMission();
        Hold("Gas", 250f);
        Assert.Equal(MissionState.COMPLETED, mission.missionDataPrefs.state);
        Tap("PauseButton");
        Tap("BtBackToMenu");
        Frames(5f);

        int hc = Balance(CurrencyType.HARD_CURRENCY), reward = mission.missionDataPrefs.rewardData.amount;
        Tap("BtMissions");
        Frames(0.1f);
        GUIWdMission panel = Panel(Missions.slot1);
        Assert.Equal("Drive (m)", panel.lbMission.text);
        Assert.Equal("5.000/5.000", panel.lbProgress.text);
        Assert.Equal(reward.ToString(), panel.lbReward.text);
        Tap("BtMissionClaim1");
        Frames(0.1f);
        Assert.Equal(hc + reward, Balance(CurrencyType.HARD_CURRENCY));
        Assert.NotSame(mission, Missions.slot1.mission);
        Assert.Equal(MissionState.UNASSIGNED, mission.missionDataPrefs.state);
        Assert.False(Shown("BtMissionClaim1"));
    }

    [Fact]
    public void AMissionIsClaimedOnlyOnceCompletedAndTwiceOverAfterAVideo()
    {
        Boot();
        Missions.TestUpdateMissionSlot(MissionType.PHOTO_COUNTER, 1);
        Missions.TestUpdateMissionSlot(MissionType.DRIVEN_DISTANCE, 3);
        Missions.TestUpdateMissionSlot(MissionType.REPAIR_CAR, 2);
        Mission mission = Missions.slot2.mission;
        Tap("BtMissions");
        Frames(0.1f);
        Assert.Equal("0/1", Panel(Missions.slot2).lbProgress.text);
        Assert.False(Shown("BtMissionClaimX2_2"));

        // the map's gas station repairs the car
        Tap("BtMissions");
        Tap("BtGarage");
        Tap("BtGarageMap");
        TapWhenShown("BlipGasStation_1");
        TapWhenShown("BtFreeFastTravel");
        Frames(5f);
        Assert.Equal(MissionState.COMPLETED, mission.missionDataPrefs.state);
        Tap("PauseButton");
        Tap("BtBackToMenu");
        Frames(5f);
        int hc = Balance(CurrencyType.HARD_CURRENCY);
        Tap("BtMissions");
        TapWhenShown("BtMissionClaimX2_2");
        Frames(5f);
        Assert.Equal(hc + 2 * mission.missionDataPrefs.rewardData.amount, Balance(CurrencyType.HARD_CURRENCY));
        Assert.NotSame(mission, Missions.slot2.mission);
    }

    [Fact]
    public void MissionNotYetCompletedStaysInItsSlotAfterARestart()
    {
        Mission mission = DrivingWithADistanceMission();
        Hold("Gas", 3f);
        Assert.InRange(mission.missionDataPrefs.currentValue, 10f, mission.missionData.targetValue - 1);

        // the player leaves the game scene (its minimap lets go of the back button as it goes) and quits
        UnityEngine.SceneManagement.SceneManager.LoadScene("Empty");
        Frames(0.1f);
        Restart();
        Boot();
        Assert.Equal(mission.missionData.id, Missions.slot1.mission.missionData.id);
        Assert.Equal(MissionState.IN_PROGRESS, Missions.slot1.mission.missionDataPrefs.state);
        Assert.Same(Missions.slot1, Missions.slot1.mission.missionSlot);
    }
}
