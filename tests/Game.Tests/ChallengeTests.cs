using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

// Challenges, missions and collectibles, driven by the player's car and by the handlers their buttons call.
public class ChallengeTests : Play
{
    GameObject prefabs, car;
    CarInfo carInfo;
    int ticketsAtStart;
    GUIDriveButtons gas;
    GymkhanaChallengeInfo gymkhana;
    MissionsManager missions;

    static BoxCollider Box(GameObject go, Vector3 size, bool trigger)
    {
        var box = go.AddComponent<BoxCollider>();
        box.size = size;
        box.isTrigger = trigger;
        return box;
    }

    // The persistent managers of the start scene: the player's first car, its missions and the challenges of the map.
    void Managers()
    {
        prefabs = new GameObject("Prefabs");
        prefabs.SetActive(false);
        Object.DontDestroyOnLoad(prefabs);
        var root = new GameObject("Managers").transform;
        Object.DontDestroyOnLoad(root.gameObject);

        POIsMap pois = ScriptableObject.CreateInstance<POIsMap>();
        pois.poisGarageInfo.Add(new POIGarageInfo());
        pois.poisWorkshopInfo.Add(new POIWorkshopInfo());
        pois.poisChallengeInfo.Add(new POIChallengeInfo { cluster = 1, position = new Vector3(0, 0, 100) });

        Obj<RemoteConfiguration>("RemoteConfiguration", null, root);
        Singleton<RemoteConfiguration>.instance.adplacementChallengeScorePanel = false;
        Obj<BackButton>("BackButton", null, root);
        Obj<ManagerScenes>("ManagerScenes", m => { m.gameObject.AddComponent<SceneLoader>(); m.poisMap = pois; }, root);
        Obj<ManagerPOIInfo>("ManagerPOIInfo", m => m.poisMap = pois, root);
        Obj<ManagerPlayerPrefs>("ManagerPlayerPrefs", null, root);
        Obj<ManagerPlayerSettigns>("ManagerPlayerSettigns", null, root);
        Obj<EconomyManager>("EconomyManager", null, root);
        Obj<ManagerBilling>("ManagerBilling", null, root);
        Obj<ManagerTickets>("ManagerTickets", null, root);
        Obj<ManagerAnalitycs>("ManagerAnalitycs", a => a.mustShow = false, root);
        Obj<ManagerSocial>("ManagerSocial", null, root);
        Obj<GUIUtils>("GUIUtils", null, root);
        Obj<LocalNotificationsManager>("LocalNotificationsManager", null, root);
        Obj<ManagerPlayerProgress>("ManagerPlayerProgress", m =>
        {
            // the photo points and gas stations of the game scene
            m.gameObject.AddComponent<Photos>().photoInfos = new List<PhotoInfo>
            {
                new PhotoInfo { id = "PHOTO_1", scenePhotoTrial = "PhotoTrial" }, new PhotoInfo { id = "PHOTO_2", scenePhotoTrial = "PhotoTrial" },
            };
            m.gameObject.AddComponent<GasStations>().gasStationInfos = new List<GasStationInfo> { new GasStationInfo { id = "1" }, new GasStationInfo { id = "2" } };
        }, root);
        Obj<ManagerTutorial>("ManagerTutorial", t =>
        {
            // the loading screen's tips and the info messages of the first times
            t.infoFirstTimeTrunkFullInGame = t.gameObject.AddComponent<TutorialStepInfoMessage>();
            t.infoFirstTimeTrunkFullGarage = t.gameObject.AddComponent<TutorialStepInfoMessage>();
            t.infoFirstTimeCarUpgradeable = t.gameObject.AddComponent<TutorialStepInfoMessage>();
            t.info2GameMessage = t.gameObject.AddComponent<TutorialStepInfoMessage>();
        }, root);
        // the clock of the HUD's trunk, stopped: no new day comes during a test
        Obj<ManagerTime>("ManagerTime", t => t.enabled = false, root);
        Obj<ManagerBulleye>("ManagerBulleye", null, root);
        Obj<ManagerBluePrint>("ManagerBluePrint", null, root);
        Audio(root);
        Obj<ManagerAds>("ManagerAds", a =>
        {
            a.ironsource = a.gameObject.AddComponent<IronsourceDRATAVIO>();
            a.customAdsController = a.gameObject.AddComponent<CustomAdsController>();
        }, root);
        Obj<ManagerThimblerig>("ManagerThimblerig", t => t.pnThimblerig = UnityEngine.SceneManagement.SceneManager.FindPrefab("PnThimblerig"), root);
        ColorInfo white = null, window = null, rim = null;
        Obj<ManagerWorkshop>("ManagerWorkshop", m =>
        {
            white = Paint("Body_White", m.transform);
            window = Paint("Window_Dark", m.transform);
            rim = Paint("Rim_Gold", m.transform);
            m.bodyRange.tone = new[] { new ColorToneInfo { nameTone = "tone_basic", background = new[] { white } } };
        }, root);

        // the player's car, with a body that hits and the stunt detector
        car = PlayerCarPrefab(prefabs);
        Box(car, new Vector3(2, 1, 4), false);
        car.AddComponent<DRATAVIOStuntDetect>().tr = car.transform;
        Obj<ManagerCarInfo>("ManagerCarInfo", m =>
        {
            carInfo = Obj<CarInfo>("Car1", c =>
            {
                c.ID = 1;
                c.driveableCar = car;
                c.carProgress = c.gameObject.AddComponent<CarProgressController>();
                c.carPerformanceConfiguration = c.gameObject.AddComponent<CarPerformanceConfiguration>();
                c.carPerformanceConfiguration.maxIR = 100;
                c.carTrunkChronometer = c.gameObject.AddComponent<CarTrunkChronometer>();
                c.carVisualsConfiguration = c.gameObject.AddComponent<CarVisualConfiguration>();
                c.carVisualsConfiguration.colorConfiguration = c.gameObject.AddComponent<CarColorConfiguration>();
                c.carVisualsConfiguration.colorConfiguration.defaultColors = new CarColorsInfo(white, window, rim);
            }, m.transform);
            m.cars.Add(carInfo);
        }, root);
        Obj<ManagerCarLoader>("ManagerCarLoader", null, root);

        Obj<ManagerChallenge>("ManagerChallenge", m =>
        {
            m.gymkhanaChallengeInfo = new List<GymkhanaChallengeInfo>();
            m.radarChallengeInfo = new List<RadarChallengeInfo>();
            m.searchChallengeInfo = new List<SearchChallengeInfo>();
            m.sprintChallengeInfo = new List<SprintChallengeInfo>();
            // the gymkhanas of the data; the empty scene of the build stands in for their scene, whose objects ChallengeScene makes
            for (int id = 1; id <= 3; id++)
                m.gymkhanaChallengeInfo.Add(Obj<GymkhanaChallengeInfo>("Gymkhana_" + id, g =>
                {
                    g.challengeID = id;
                    g.challengeAuxName = "gymkhana_" + id;
                    g.challengeScene = "Empty";
                    g.configurationInfo = new GymkhanaConfigurationChallengeInfo { minimunPoints = 200, timeLimit = 10 };
                }, m.transform));
            gymkhana = m.gymkhanaChallengeInfo[0];
        }, root);
        Obj<ManagerChallengeChronometer>("ManagerChallengeChronometer", null, root);

        missions = Obj<MissionsManager>("MissionsManager", m =>
        {
            MissionInstantiater instantiater = m.gameObject.AddComponent<MissionInstantiater>();
            foreach (var field in typeof(MissionInstantiater).GetFields())
            {
                if (field.Name.StartsWith("parent"))
                    field.SetValue(instantiater, m.gameObject);
                else if (field.Name.StartsWith("prefab"))
                {
                    var prefab = new GameObject(field.Name);
                    prefab.transform.SetParent(prefabs.transform, false);
                    prefab.AddComponent(missionTypes[field.Name]);
                    field.SetValue(instantiater, prefab);
                }
            }
            m.slot1 = W<MissionSlot>("Slot1", m.transform);
            m.slot1.SlotID = new Vector3(1, 0, 0);
            m.slot2 = W<MissionSlot>("Slot2", m.transform);
            m.slot2.SlotID = new Vector3(0, 1, 0);
            m.slot3 = W<MissionSlot>("Slot3", m.transform);
            m.slot3.SlotID = new Vector3(0, 0, 1);
            m.missionRecorder = W<MissionRecorder>("MissionRecorder", m.transform);
        }, root);
        Frames(0.2f);
    }

    static readonly Dictionary<string, Type> missionTypes = new Dictionary<string, Type>
    {
        { "prefabMissionDriven", typeof(MissionDriveDistance) }, { "prefabMissionDrift", typeof(MissionDriftDistance) },
        { "prefabMissionPhoto", typeof(MissionPhotoCount) }, { "prefabMissionJump", typeof(MissionJumpTotalTime) },
        { "prefabMissionJumpAtOnce", typeof(MissionJumpTimeAtOnce) }, { "prefabMissionJumpCounter", typeof(MissionJumpCount) },
        { "prefabMissionCustomizeCar", typeof(MissionCustomizeCar) }, { "prefabMissionDestroyLampPosts", typeof(MissionDestroyObject) },
        { "prefabMissionScratchCount", typeof(MissionScratchCount) }, { "prefabMissionJumpTruck", typeof(MissionJumpTruck) },
        { "prefabMissionJumpDoughnut", typeof(MissionJumpDoughnut) }, { "prefabMissionJumpTubePlatform", typeof(MissionJumpTubePlatform) },
        { "prefabMissionSpeedLimitTime", typeof(MissionSpeedLimitTime) }, { "prefabMissionCompleteChallengeCount", typeof(MissionCompleteChallengeCount) },
        { "prefabMissionBullEyeCount", typeof(MissionBullEyeCount) }, { "prefabMissionBullEyeRewardCount", typeof(MissionBullEyeRewardCount) },
        { "prefabMissionBurnoutTimeAtOnce", typeof(MissionBurnoutTimeAtOnce) }, { "prefabMissionRepairCar", typeof(MissionRepairCar) },
    };

    // The game scene as it loads after the map: its GUI with the gas pedal, the player's car and the entry point of the challenges.
    void GameScene()
    {
        Frames(0.5f);
        gas = Object.FindObjectsOfType<GUIDriveButtons>().Single(b => b.carFeature == GUIDriveButtons.CarFeature.GAS);
        car = Singleton<ManagerCarLoader>.instance.selectedCarTransform.gameObject;
    }

    // The challenge scene: the gymkhana with its stunt reader, countdown, GUI prefab and start point.
    void ChallengeScene()
    {
        var start = new GameObject("Start").transform;
        start.position = new Vector3(0, 0.5f, 100); // the car standing on the road of the game scene
        Obj<GymkhanaChallenge>("Gymkhana", g =>
        {
            g.stuntMaster = g.gameObject.AddComponent<StuntReaderGymkhana>();
            W<CountDownTimer>("CountDown", g.transform);
            g.gymkanaChallengeGUI = ChallengeGUIPrefab();
            g.challengeConfiguration = new GymkanaChallengeConfiguration();
            g.startPoint = g.exitPoint = start;
        });
        Frames(0.5f);
    }

    GameObject ChallengeGUIPrefab()
    {
        var gui = new GameObject("GymkhanaGUI");
        gui.transform.SetParent(prefabs.transform, false);
        var controller = gui.AddComponent<GUI_ChallengeController>();
        controller.guiChallengeGymkana = gui.AddComponent<Gui_Challenge>();
        controller.guiChallengeGymkana.guiChallengeController = controller;
        controller.pnStart = W<UIWidget>("PnStart", gui.transform);
        controller.wdHud = W<UIWidget>("Hud", gui.transform);
        foreach (string label in new[] { "lbChallengeName", "lbTargetScore", "lbTime", "lbPoints", "lbMultiplier" })
            typeof(GUI_ChallengeController).GetField(label).SetValue(controller, W<UILabel>(label, gui.transform));
        controller.pnPause = Obj<GUIPnChallengePausePanel>("PnPause", p =>
        {
            p.guiChallenge = controller.guiChallengeGymkana;
            p.gUI_ChallengeController = controller;
            p.wdRetryOn = W<UIWidget>("RetryOn", p.transform);
            p.wdRetryOff = W<UIWidget>("RetryOff", p.transform);
        }, gui.transform);
        controller.pnChallengeWin = FinishPanel("PnWin", true, controller);
        controller.pnChallengeLose = FinishPanel("PnLose", false, controller);
        return gui;
    }

    static GUIPnChallengeFinish FinishPanel(string name, bool win, GUI_ChallengeController controller)
    {
        var pn = new GameObject(name);
        pn.SetActive(false);
        pn.transform.SetParent(controller.transform, false);
        var finish = pn.AddComponent<GUIPnChallengeFinish>();
        finish.guiChallenge = controller.guiChallengeGymkana;
        finish.guiChallengeController = controller;
        finish.isPnWin = win;
        foreach (var field in typeof(GUIPnChallengeFinish).GetFields())
        {
            if (field.FieldType == typeof(UILabel))
                field.SetValue(finish, W<UILabel>(field.Name, pn.transform));
            else if (field.FieldType == typeof(UIWidget))
            {
                UIWidget widget = W<UIWidget>(field.Name, pn.transform);
                widget.gameObject.AddComponent<GUIWdGymkhanaPartialResult>().lbValue = W<UILabel>("Value", widget.transform);
                field.SetValue(finish, widget);
            }
        }
        return finish;
    }

    // The gas pedal of the HUD
    void Drive() { gas.gameObject.SendMessage("OnPress", true); }

    // A breakable prop on the road, worth its value in a challenge and counted by the missions of its type.
    static ScoreBreakableProp Prop(float z, MissionBreakableType type = MissionBreakableType.STREETLAMP)
    {
        return Obj<ScoreBreakableProp>("Prop", p =>
        {
            p.transform.position = new Vector3(0, 0, z);
            p.myCollider = Box(p.gameObject, new Vector3(4, 2, 1), true);
            p.breakablePropValue = new BreakablePropValue { breakablePropType = type };
        });
    }

    // From the challenge panel of the map, paying a ticket, to the gymkhana waiting at its start.
    void EnterGymkhana()
    {
        Managers();
        ticketsAtStart = Balance(CurrencyType.TICKET_CURRENCY);
        var panel = Obj<GUIWdChallengePanelInfo>("PnChallengeInfo", p =>
        {
            foreach (var field in typeof(GUIWdChallengePanelInfo).GetFields())
                if (typeof(Component).IsAssignableFrom(field.FieldType))
                    field.SetValue(p, W<Component>(field.Name, p.transform).gameObject.AddComponent(field.FieldType));
            p.guiWdInfoReward = new GUIWdInfoReward[0];
        });
        panel.UpdateInfo(0, gymkhana, gymkhana.slotsThimblerig.GetRoulettePrizeList());
        panel.Play();
        Frames(3f);
        Assert.Equal(MainScene.GAME, Singleton<ManagerScenes>.instance.GetCurrentMainScene());
        GameScene();
        ChallengeScene();
    }

    [Fact]
    public void GymkhanaEnteredWithATicketScoresTheStuntsAndPaysAPrizeOfItsSlots()
    {
        EnterGymkhana();
        Assert.Equal(ticketsAtStart - 1, Balance(CurrencyType.TICKET_CURRENCY));
        Assert.Same(gymkhana, ChallengeEntryPointController.instance.challengeInfo);
        Assert.Equal(new Vector3(0, 0.5f, 100), car.transform.position);
        Assert.True(GUI_ChallengeController.instance.pnStart.gameObject.activeSelf);
        List<Prize> prizes = gymkhana.slotsThimblerig.GetRoulettePrizeList();

        GUI_ChallengeController.instance.StartChallenge();
        Prop(110); Prop(120); Prop(130);
        Drive();
        Frames(11f);

        Assert.Equal(240, gymkhana.scoreInfo.totalPoints);
        Assert.Equal(240, gymkhana.scoreInfo.destroyScore);
        Assert.True(gymkhana.completed);
        Assert.Equal("240", GUI_ChallengeController.instance.pnChallengeWin.lbScore.text);
        Assert.NotNull(Object.FindObjectOfType<GUIPnThimblerigController>());
        Frames(5f);
        var before = prizes.Select(p => Given(p)).ToArray();
        UICamera.Notify(GameObject.Find("Card1"), "OnClick", null);
        Frames(0.5f);
        // one card, one prize (tickets stop at the most the player can hold)
        Assert.Single(prizes.Where((p, i) => Given(p) > before[i]));

        UICamera.Notify(GameObject.Find("BtThimblerigContinue"), "OnClick", null);
        Frames(0.5f);
        Assert.True(GUI_ChallengeController.instance.pnChallengeWin.gameObject.activeSelf);
        GUI_ChallengeController.instance.pnChallengeWin.ExitChallenge();
        Frames(0.5f);
        Assert.Null(ChallengeEntryPointController.instance.challengeInfo);
        Assert.False(Scene2GameLogic.instance.onChallenge);
        Assert.Equal(1f, Time.timeScale);
    }

    static int Given(Prize prize)
    {
        return prize.prizeType == RoulettePrizeType.TICKETS_X ? Balance(CurrencyType.TICKET_CURRENCY) : Balance(prize.currencyType);
    }

    [Fact]
    public void GymkhanaScoresNothingBeforeItsStartAndItsComboDoublesThePointsAfterAWhile()
    {
        EnterGymkhana();
        Prop(1000).Crashed();
        Frames(0.5f);
        Assert.Equal("0", GUI_ChallengeController.instance.lbPoints.text);

        // hits 2 s apart keep the combo: x2 once it has lasted 3 s, x1 again 4 s after the last hit
        GUI_ChallengeController.instance.StartChallenge();
        Prop(1000).Crashed();
        Frames(2f);
        Prop(1000).Crashed();
        Frames(2f);
        Prop(1000).Crashed();
        Frames(5f);
        Prop(1000).Crashed();
        Frames(2f);

        Assert.Equal(80 + 80 + 160 + 80, gymkhana.scoreInfo.totalPoints);
        Assert.Equal(4 * 80, gymkhana.scoreInfo.partialPoints);
    }

    [Fact]
    public void GymkhanaBelowItsTargetShowsTheLosePanelAndItsRetryCostsATicket()
    {
        EnterGymkhana();
        GUI_ChallengeController.instance.StartChallenge();
        Prop(110);
        Drive();
        Frames(11f);

        Assert.False(gymkhana.completed);
        Assert.Equal(80, gymkhana.scoreInfo.totalPoints);
        Assert.True(GUI_ChallengeController.instance.pnChallengeLose.gameObject.activeSelf);
        Assert.Null(Object.FindObjectOfType<GUIPnThimblerigController>());
        int tickets = Balance(CurrencyType.TICKET_CURRENCY);

        GUI_ChallengeController.instance.pnChallengeLose.Retry();
        Frames(0.5f);
        Assert.Equal(tickets - 1, Balance(CurrencyType.TICKET_CURRENCY));
        Assert.True(GUI_ChallengeController.instance.pnStart.gameObject.activeSelf);
        Assert.Equal(new Vector3(0, 0.5f, 100), car.transform.position);
        Assert.Equal(1f, car.GetComponent<VehicleParent>().ebrakeInput);
    }

    // Straight into the game scene with the player's car
    void InGame()
    {
        Managers();
        Singleton<ManagerScenes>.instance.GoTo2Game();
        Frames(3f);
        GameScene();
    }

    // A slot given a mission of the type asked, as the testing panel of missions does.
    Mission MissionInSlot1(MissionType type)
    {
        InGame();
        var testing = Obj<TestingLogicMission>("TestingMission");
        foreach (var pick in new[] { (2, MissionType.PHOTO_COUNTER), (3, MissionType.REPAIR_CAR), (1, type) })
        {
            testing.slot = pick.Item1;
            testing.type = pick.Item2;
            testing.LaunchMission();
        }
        return missions.slot1.mission;
    }

    [Fact]
    public void MissionSlotCountsTheDrivenDistanceAndPaysItsRewardWhenClaimed()
    {
        Mission mission = MissionInSlot1(MissionType.DRIVEN_DISTANCE);
        Assert.Equal(MissionState.IN_PROGRESS, mission.missionDataPrefs.state);
        int hc = Balance(CurrencyType.HARD_CURRENCY);

        Drive();
        Frames(3f);
        Assert.InRange(mission.missionDataPrefs.currentValue, 30f, mission.missionData.targetValue - 1);
        for (int s = 0; s < 600 && mission.missionDataPrefs.state == MissionState.IN_PROGRESS; s++)
            Frames(1f);
        Assert.Equal(MissionState.COMPLETED, mission.missionDataPrefs.state);
        Assert.True(missions.MissionReadyToClaim());

        mission.Claim(false);
        Assert.Equal(hc + mission.missionData.rewards[0].amount, Balance(CurrencyType.HARD_CURRENCY));
        Assert.NotSame(mission, missions.slot1.mission);
        Assert.Equal(MissionState.UNASSIGNED, mission.missionDataPrefs.state);
        Assert.False(missions.MissionReadyToClaim());
    }

    [Fact]
    public void MissionNotYetCompletedPaysNothingAndStaysInItsSlotAfterARestart()
    {
        Mission mission = MissionInSlot1(MissionType.DRIVEN_DISTANCE);
        int hc = Balance(CurrencyType.HARD_CURRENCY);
        Drive();
        Frames(3f);

        mission.Claim(true);
        Assert.Equal(hc, Balance(CurrencyType.HARD_CURRENCY));
        Assert.Same(mission, missions.slot1.mission);

        // the player leaves the game scene (its minimap lets go of the back button as it goes) and quits
        UnityEngine.SceneManagement.SceneManager.LoadScene("Empty");
        Frames(0.1f);
        Restart();
        Managers();
        Assert.Equal(mission.missionData.id, missions.slot1.mission.missionData.id);
        Assert.Equal(MissionState.IN_PROGRESS, missions.slot1.mission.missionDataPrefs.state);
        Assert.Same(missions.slot1, missions.slot1.mission.missionSlot);
    }

    [Fact]
    public void DestroyMissionCountsOnlyTheBreakablesOfItsType()
    {
        Mission mission = MissionInSlot1(MissionType.DESTROY_BREAKABLES);
        var type = (MissionBreakableType)(int)mission.missionData.auxiliarValue;
        Prop(10, MissionBreakableType.FENCE);
        Prop(20, type);
        Prop(30, type);
        Drive();
        Frames(3f);

        Assert.Equal(2, mission.missionDataPrefs.currentValue);
    }

    [Fact]
    public void BullseyePickedGoesToTheTrunkOfTheCarAndCountsForTheMissions()
    {
        Mission mission = MissionInSlot1(MissionType.BULLEYE_REWARD_COUNT);
        CarTrunkChronometer trunk = carInfo.carTrunkChronometer;
        var silver = Obj<BulleyeInfo>("Bullseye", b =>
        {
            b.type = BulleyesRewardType.SILVER;
            b.transform.position = new Vector3(0, 0, 15);
            Box(b.gameObject, new Vector3(3, 3, 1), true);
        });
        int reward = Singleton<ManagerBulleye>.instance.GetRewardByType(BulleyesRewardType.SILVER).reward;

        Drive();
        Frames(3f);
        Assert.Equal(reward, trunk.amount);
        Assert.False(silver.gameObject.activeSelf);
        Assert.Equal(reward, mission.missionDataPrefs.currentValue);
    }

    static BluePrintInfoTrigger BluePrintBox(float z)
    {
        return Obj<BluePrintInfoTrigger>("BluePrint", b =>
        {
            b.bluePrintInfo = new BluePrintInfo { id = 7, currencyType = CurrencyType.BLUE_PRINT_2 };
            b.transform.position = new Vector3(0, 0, z);
            Box(b.gameObject, new Vector3(3, 3, 1), true);
        });
    }

    [Fact]
    public void BlueprintOnTheRoadGivesOneBlueprintOfItsCarAndIsGoneUntilTheBlueprintsAreReloaded()
    {
        InGame();
        // the blueprint card of the game scene's HUD
        var card = Object.FindObjectOfType<GUIBluePrintController>();
        BluePrintInfoTrigger box = BluePrintBox(15);
        Drive();
        Frames(9f);

        Assert.Equal(1, Balance(CurrencyType.BLUE_PRINT_2));
        Assert.False(box.bluePrintInfo.isActive);
        card.Continue();
        BluePrintInfoTrigger again = BluePrintBox(car.transform.position.z + 15);
        Frames(0.1f);
        Assert.False(again.bluePrintInfo.isActive);
        Frames(8f);
        Assert.True(car.transform.position.z > again.transform.position.z);
        Assert.Equal(1, Balance(CurrencyType.BLUE_PRINT_2));

        Singleton<ManagerBluePrint>.instance.ReloadBlueprint();
        Assert.True(again.bluePrintInfo.isActive);
    }
}
