/*
 * Owns the mission pool and the three mission slots. Init gathers the per-type mission lists into
 * one pool and then loads. Load, also triggered by the auto load signal, restores the
 * first-completion flag and then initialises and loads each slot before the recorder. Slots call
 * back here to get new missions, to be replaced on timeout or after a long absence, and to refresh
 * the top bar notification when completed. Each replacement keeps the mission recorder in step by
 * removing the old mission before assignment and adding the new one after.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MissionsManager : Singleton<MissionsManager>
{
    /// <summary>
    /// GetMissionById and GetNewMissionForSlot both search this list.
    /// </summary>
    public List<Mission> missionPool;

    public List<MissionDriveDistance> drivenDistanceMissions;
    public List<MissionDriftDistance> driftDistanceMissions;
    public List<MissionPhotoCount> photoCounterMissions;
    public List<MissionJumpTotalTime> jumpTimeMissions;
    public List<MissionJumpTimeAtOnce> jumpTimeAtOnceMissions;
    public List<MissionJumpCount> jumpCountMissions;
    public List<MissionCustomizeCar> customizeCarMissions;
    public List<MissionDestroyObject> destroyLampPost;
    public List<MissionScratchCount> scratchCounter;
    public List<MissionJumpTruck> jumpTruckMissions;
    public List<MissionJumpDoughnut> jumpDoughnutMissions;
    public List<MissionJumpTubePlatform> jumpTubePlatformMissions;
    public List<MissionSpeedLimitTime> speedLimitTimeMissions;
    public List<MissionCompleteChallengeCount> completeChallengeCountMissions;
    public List<MissionBullEyeCount> bullEyeCountMissions;
    public List<MissionBullEyeRewardCount> bullEyeRewardCountMissions;
    public List<MissionBurnoutTimeAtOnce> burnoutTimeAtOnceMissions;
    public List<MissionRepairCar> repairCarMissions;
    public MissionRecorder missionRecorder;

    /// <summary>
    /// Each slot's SlotID decides which missions it accepts in GetNewMissionForSlot.
    /// </summary>
    public MissionSlot slot1, slot2, slot3;

    /// <summary>
    /// Persisted as a bool under PLAYER_PREFS_KEY.
    /// </summary>
    public bool isMissionCompletedFirstTime = false;
    public bool isDrifting = false;
    public bool mustShowTutorial = true;

    private string PLAYER_PREFS_KEY { get { return Application.bundleIdentifier + "_MissionsManager"; } }

    private void OnEnable()
    {
        AutoLoad.OnAutoLoadSignal += Load;
        MissionSlot.OnMissionSlotComplete += MissionCompleted;
    }

    private void OnDisable()
    {
        AutoLoad.OnAutoLoadSignal -= Load;
        MissionSlot.OnMissionSlotComplete -= MissionCompleted;
    }

    void Load()
    {
        isMissionCompletedFirstTime = Singleton<ManagerPlayerPrefs>.instance.GetBool(PLAYER_PREFS_KEY, false);
        // Every slot gets its manager before any slot loads, because loading can request a new
        // mission whose filter reads all three slots' current missions.
        slot1.Init(this);
        slot2.Init(this);
        slot3.Init(this);
        slot1.Load();
        slot2.Load();
        slot3.Load();
        missionRecorder.Init(this);
    }

    public void SaveFirstTimeComplete()
    {
        // While mustShowTutorial is false, nothing is recorded.
        if (mustShowTutorial == false)
        {
            return;
        }

        // The flag is only ever set to true here; a value already stored is never cleared.
        if (slot1.data.missionDataPrefs.state == MissionState.COMPLETED || slot2.data.missionDataPrefs.state == MissionState.COMPLETED || slot3.data.missionDataPrefs.state == MissionState.COMPLETED)
        {
            isMissionCompletedFirstTime = true;
            Singleton<ManagerPlayerPrefs>.instance.SetBool(PLAYER_PREFS_KEY, isMissionCompletedFirstTime);
        }
    }

    #region INIT
    //Carga del manager
    public void Init()
    {
        // Every typed list is appended in turn, so a mission placed in two lists appears twice in
        // the pool.
        missionPool = new List<Mission>();

        for (int i = 0; i < drivenDistanceMissions.Count; i++)
        {
            missionPool.Add(drivenDistanceMissions[i]);
        }

        for (int i = 0; i < driftDistanceMissions.Count; i++)
        {
            missionPool.Add(driftDistanceMissions[i]);
        }

        for (int i = 0; i < photoCounterMissions.Count; i++)
        {
            missionPool.Add(photoCounterMissions[i]);
        }

        for (int i = 0; i < jumpTimeMissions.Count; i++)
        {
            missionPool.Add(jumpTimeMissions[i]);
        }

        for (int i = 0; i < jumpTimeAtOnceMissions.Count; i++)
        {
            missionPool.Add(jumpTimeAtOnceMissions[i]);
        }

        for (int i = 0; i < jumpCountMissions.Count; i++)
        {
            missionPool.Add(jumpCountMissions[i]);
        }

        for (int i = 0; i < customizeCarMissions.Count; i++)
        {
            missionPool.Add(customizeCarMissions[i]);
        }

        for (int i = 0; i < destroyLampPost.Count; i++)
        {
            missionPool.Add(destroyLampPost[i]);
        }

        for (int i = 0; i < scratchCounter.Count; i++)
        {
            missionPool.Add(scratchCounter[i]);
        }

        for (int i = 0; i < jumpTruckMissions.Count; i++)
        {
            missionPool.Add(jumpTruckMissions[i]);
        }

        for (int i = 0; i < jumpDoughnutMissions.Count; i++)
        {
            missionPool.Add(jumpDoughnutMissions[i]);
        }

        for (int i = 0; i < jumpTubePlatformMissions.Count; i++)
        {
            missionPool.Add(jumpTubePlatformMissions[i]);
        }

        for (int i = 0; i < speedLimitTimeMissions.Count; i++)
        {
            missionPool.Add(speedLimitTimeMissions[i]);
        }

        for (int i = 0; i < completeChallengeCountMissions.Count; i++)
        {
            missionPool.Add(completeChallengeCountMissions[i]);
        }

        for (int i = 0; i < bullEyeCountMissions.Count; i++)
        {
            missionPool.Add(bullEyeCountMissions[i]);
        }

        for (int i = 0; i < bullEyeRewardCountMissions.Count; i++)
        {
            missionPool.Add(bullEyeRewardCountMissions[i]);
        }

        for (int i = 0; i < burnoutTimeAtOnceMissions.Count; i++)
        {
            missionPool.Add(burnoutTimeAtOnceMissions[i]);
        }

        for (int i = 0; i < repairCarMissions.Count; i++)
        {
            missionPool.Add(repairCarMissions[i]);
        }

        Load();
    }

    public void AddMissionsToMissionRecorder()
    {
        // When no recorder is assigned, nothing is registered.
        if (missionRecorder)
        {
            missionRecorder.AddActiveMission(slot1.mission);
            missionRecorder.AddActiveMission(slot2.mission);
            missionRecorder.AddActiveMission(slot3.mission);
        }
    }
    #endregion

    #region GET
    public Mission GetNewMissionForSlot(MissionSlot slot, Boolean isDefault = false)
    {
        // Each slotAssign component must be at least the slot's matching SlotID component, so slot
        // (0,1,0) accepts only missions with slotAssign.y of 1 or more. The type must differ from
        // every slot's current mission, this slot's included, and the mission must be unassigned.
        List<Mission> validatedList = missionPool.FindAll(m => m.missionData.slotAssign.x >= slot.SlotID.x
                            && m.missionData.slotAssign.y >= slot.SlotID.y
                            && m.missionData.slotAssign.z >= slot.SlotID.z
                            && (slot1.mission == null || (slot1.mission != null && m.GetType() != slot1.mission.GetType()))
                            && (slot2.mission == null || (slot2.mission != null && m.GetType() != slot2.mission.GetType()))
                            && (slot3.mission == null || (slot3.mission != null && m.GetType() != slot3.mission.GetType()))
                            && m.missionDataPrefs.state == MissionState.UNASSIGNED
                            );

        // comprobamos que no se repita la misiones de la pool con las mimas de los slot, para evitarnos esto vaciamos la mision si solo existen un tipo de mision
        if (validatedList == null || validatedList.Count == 0)
        {
            // When nothing passes the filter, any pool mission may be picked, even one whose type
            // is already in use or that is already assigned.
            validatedList = missionPool;
        }
        // Integer Random.Range excludes the upper bound, giving an index from 0 to Count - 1; an
        // empty pool makes this lookup throw.
        Mission mission = validatedList[UnityEngine.Random.Range(0, validatedList.Count)];
        // Default picks start in progress, and others start waiting.
        if (isDefault)
        {
            mission.missionDataPrefs.state = MissionState.IN_PROGRESS;
        }
        else
        {
            mission.missionDataPrefs.state = MissionState.WAITING;
        }

        return mission;
    }
    #endregion

    #region MISSION CALLBACKS

    public void MissionCompleted(MissionSlot slot)
    {
        // The notification is shown exactly when some slot is ready to claim.
        if (GUIWdTopBar.instance)
        {
            NGUITools.SetActive(GUIWdTopBar.instance.wdMissionsNotification.gameObject, MissionReadyToClaim());
        }
    }

    public void MissionSkip(MissionSlot slot)
    {
        // Removal comes first because AssignMission replaces slot.mission.
        missionRecorder.RemoveActiveMission(slot.mission);
        slot.AssignMission(GetNewMissionForSlot(slot, false));
        missionRecorder.AddActiveMission(slot.mission);
    }

    // debug de cuando la el jugador tarda demasiado en obtener la mision dandole la opcion de que la gane
    public void MissionResetPlayerTooMuchTimeNotPlaying(MissionSlot slot)
    {
        missionRecorder.RemoveActiveMission(slot.mission);
        // The replacement starts play immediately instead of waiting.
        slot.AssignMission(GetNewMissionForSlot(slot, true), true);
        missionRecorder.AddActiveMission(slot.mission);
    }

    public Mission GetMissionById(int id)
    {
        // Returns null when no mission has this id.
        return missionPool.Find(m => m.missionData.id == id);
    }
    #endregion

    #region MISSION UI LOGIC
    public bool MissionReadyToClaim()
    {
        // Any empty slot means nothing can be claimed.
        if (slot1.mission == null || slot2.mission == null || slot3.mission == null)
        {
            return false;
        }
        else
        {
            return slot1.mission.missionDataPrefs.state == MissionState.COMPLETED || slot2.mission.missionDataPrefs.state == MissionState.COMPLETED || slot3.mission.missionDataPrefs.state == MissionState.COMPLETED;
        }
    }
    #endregion

    /// <summary>
    /// Replaces one slot's mission with a random pool mission of the given type and starts it. A
    /// slot number other than 1 to 3, or a type with no pool entry, changes nothing.
    /// </summary>
    public void TestUpdateMissionSlot(MissionType type, int slot)
    {
        List<Mission> miList = missionPool.FindAll(m => m.missionData.mission == type);
        if (miList.Count > 0)
        {
            Mission mi = miList[AxesRandom.Range(0, miList.Count)];
            switch (slot)
            {
                case 1:
                    missionRecorder.RemoveActiveMission(slot1.mission);
                    slot1.AssignMission(mi);
                    missionRecorder.AddActiveMission(slot1.mission);
                    // This forces play even when the chosen mission has a wait time.
                    slot1.MissionTimeIn();
                    break;
                case 2:
                    missionRecorder.RemoveActiveMission(slot2.mission);
                    slot2.AssignMission(mi);
                    missionRecorder.AddActiveMission(slot2.mission);
                    slot2.MissionTimeIn();

                    break;
                case 3:
                    missionRecorder.RemoveActiveMission(slot3.mission);
                    slot3.AssignMission(mi);
                    missionRecorder.AddActiveMission(slot3.mission);
                    slot3.MissionTimeIn();
                    break;
            }
        }
    }
}
