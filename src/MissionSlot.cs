/*
 * Runs one mission slot: it holds the assigned mission, counts down its wait time and then its
 * game time, and saves its state as JSON in player prefs. The manager assigns missions and
 * replacements, and AddTime feeds in elapsed time. Play starts when the wait ends, and the mission
 * times out when game time runs out. Each transition saves, raises a static event and refreshes
 * the unclaimed-mission notification flag. Init must run before Load, since loading can ask the
 * manager for a mission.
 */
using System;
using UnityEngine;

public class MissionSlot : MonoBehaviour, ITimeable
{
    #region DELEGATES
    public delegate void MissionSlotCompleteCallBack(MissionSlot slot);
    public static MissionSlotCompleteCallBack OnMissionSlotComplete;

    public delegate void MissionSlotTimeOutCallBack(MissionSlot slot);
    public static MissionSlotTimeOutCallBack OnMissionSlotTimeOut;

    public delegate void MissionSlotTimeInCallBack(MissionSlot slot);
    public static MissionSlotTimeInCallBack OnMissionSlotTimeIn;
    #endregion


    public MissionsManager manager;
    public MissionSlotData data = new MissionSlotData();
    public Mission mission;
    public Vector3 SlotID;


    /// <summary>
    /// For SlotID (1, 0, 0) the key is the bundle identifier followed by "_MissionSlot_1.0.0", so
    /// each slot needs a distinct SlotID.
    /// </summary>
    private string PLAYER_PREFS_KEY { get { return Application.bundleIdentifier + "_MissionSlot_" + this.SlotID.x + "." + this.SlotID.y + "." + this.SlotID.z; } }


    #region INIT
    public void Init(MissionsManager manager)
    {
        this.manager = manager;
    }
    #endregion

    #region ASSIGN MISSION
    /// <summary>
    /// doInTimeIn starts play at once even when the mission has a wait time.
    /// </summary>
    public void AssignMission(Mission mission, Boolean doInTimeIn = false)
    {

        this.mission = mission;
        this.mission.AssignSlot(this);
        this.data.missionId = mission.missionData.id;
        this.data.missionDataPrefs = mission.missionDataPrefs;


        // The reward tier is the car count minus one, clamped at zero: three cars pick rewards[2],
        // and no cars pick rewards[0].
        int CarLevel = ManagerCarInfo.instance.GetCars(true).Length - 1;

        if (CarLevel < 0)
        {
            CarLevel = 0;
        }

        // The slot holds the mission's own prefs object, so this reward is visible through both
        // references.
        this.data.missionDataPrefs.rewardData = mission.missionData.rewards[CarLevel];

        // Both timers restart from the mission's configured durations.
        this.data.timeWaitLeft = this.mission.missionData.timeWait;
        this.data.timeGameLeft = this.mission.missionData.timeGame;
        // Entrada a juego si la mision no tiene tiempo de espera O YA ESTA EN PROGRESO O NOS OBLIGAN A HACERLO
        if (this.mission.missionData.timeWait <= 0 || this.mission.missionDataPrefs.state == MissionState.IN_PROGRESS || doInTimeIn)
        {
            MissionTimeIn();
        }

        Save();
    }
    #endregion

    #region MISSION SLOT CALLBACKS
    public void MissionTimeOut(Analitycs_MISSION_TYPE result,Boolean isX2)
    {
        // Mandamos el evento del fallo de mision de coche
        int i = 0;
        // Slot index for analytics is 1 when SlotID.y is 1, otherwise 2 when SlotID.z is 1,
        // otherwise 0.
        if (SlotID.y == 1)
        {
            i = 1;
        }
        else if (SlotID.z == 1)
        {
            i = 2;
        }

        Singleton<ManagerAnalitycs>.instance.MissionTimeOut(mission.missionData.id, mission.missionData.mission, mission.missionData.targetValue, i, result, mission.missionDataPrefs.rewardData.amount * 2, isX2);
        mission.ResetProgress();
        // The manager assigns a fresh waiting mission before this timeout is saved and announced,
        // so listeners see the replacement.
        manager.MissionSkip(this);
        Save();
        if (OnMissionSlotTimeOut != null)
        {
            OnMissionSlotTimeOut(this);
        }
        Singleton<LocalNotificationsManager>.instance.notificacionMissionNotClaimed.mustShow = manager.MissionReadyToClaim();
    }

    public void MissionTimeIn()
    {
        // Zeroing the wait makes AddTime count game time from the next call.
        mission.missionDataPrefs.state = MissionState.IN_PROGRESS;
        data.timeWaitLeft = 0;
        Save();
        if (OnMissionSlotTimeIn != null)
        {
            OnMissionSlotTimeIn(this);
        }
        Singleton<LocalNotificationsManager>.instance.notificacionMissionNotClaimed.mustShow = manager.MissionReadyToClaim();
    }

    public void MissionCompleted()
    {
        manager.MissionCompleted(this);
        if (OnMissionSlotComplete != null)
        {
            OnMissionSlotComplete(this);
        }
        Singleton<LocalNotificationsManager>.instance.notificacionMissionNotClaimed.mustShow = manager.MissionReadyToClaim();
    }

    private void SlotClear()
    {
        mission = null;
    }
    #endregion

    #region TIMEABLE INTERFACE
    public void AddTime(double timeAmount)
    {
        // comprobamos que el saltos de tiempo es superior a dos segundos para eliminar la mision actual que estemos haciendo y generar una nueva
        if (timeAmount > 2)
        {
            // A 500 s jump with 100 s of game left, or while waiting with 60 s wait plus 300 s
            // game left, hands the slot to the manager for a new mission that starts at once. The
            // return skips the save here because the new assignment saves.
            if (data.missionDataPrefs.state == MissionState.IN_PROGRESS && data.timeGameLeft - timeAmount <= 0)
            {
                Logger.Log("MissionSlot", "RESETEAMOS MISION AL PASAR SUFICIENTEMENTE TIEMPO PARA COMPLETARLA [PROGRESS]");
                manager.MissionResetPlayerTooMuchTimeNotPlaying(this);
                return;
            }
            else if (data.missionDataPrefs.state == MissionState.WAITING && data.timeWaitLeft + data.timeGameLeft - timeAmount <= 0)
            {
                Logger.Log("MissionSlot", "RESETEAMOS MISION AL PASAR SUFICIENTEMENTE TIEMPO PARA COMPLETARLA [WAIT + PROGRESS]");
                manager.MissionResetPlayerTooMuchTimeNotPlaying(this);
                return;
            }
        }

        // si es de espera le restamos el tiempo de espera, sino le restamos el tiempo de juego
        if (data.timeWaitLeft > 0)
        {
            // si el tiempo de espera se ha acabado hacemos explotar el evento y saltamos la mision
            data.timeWaitLeft -= (float)timeAmount;
            // Only the wait counter takes this step: with 30 s of wait left and a 100 s step, play
            // starts and game time stays as it was.
            if (data.timeWaitLeft <= 0)
            {
                MissionTimeIn();
            }
        }
        else
        {
            data.timeWaitLeft = 0;
            if (data.timeGameLeft > 0)
            {
                // si el tiempo de juego se ha acabado hacemos explotar el evento y saltamos la mision
                data.timeGameLeft -= (float)timeAmount;
            }
            else
            {
                // The call that brings game time to zero does not time out. The next call lands
                // here and times out, unless the mission is completed.
                data.timeGameLeft = 0;
                if (mission.missionDataPrefs.state != MissionState.COMPLETED)
                {
                    MissionTimeOut(Analitycs_MISSION_TYPE.FAILED, false);
                }
            }
        }
        Save();
    }

    public string GetTime()
    {
        // Offline, both timers show as dashes.
        if (Singleton<ManagerTime>.instance.isInternetAvailable == true)
        {
            if (data.timeWaitLeft > 0)
            {
                return Converter.SecondsToHhMmSs(data.timeWaitLeft);
            }
            else if (data.timeGameLeft > 0)
            {
                return Converter.SecondsToHhMmSs(data.timeGameLeft);
            }
            return "--:--:--";
        }
        return "--:--:--";
    }

    public float GetFillTimeAmount()
    {
        if (data.timeWaitLeft > 0)
        {
            // This is the fraction of the current timer left: 30 s of a 120 s wait gives 0.25.
            return data.timeWaitLeft / mission.missionData.timeWait;
        }
        return data.timeGameLeft / mission.missionData.timeGame;
    }
    #endregion

    #region SAVE & LOAD
    public void Save()
    {
        Singleton<ManagerPlayerPrefs>.instance.SetString(PLAYER_PREFS_KEY, JsonUtility.ToJson(data));
    }

    public void Load()
    {
        string slotDataString = Singleton<ManagerPlayerPrefs>.instance.GetString(PLAYER_PREFS_KEY, string.Empty);
        // "{ }" counts as no saved data, the same as an empty string.
        if (slotDataString != string.Empty && slotDataString != "{ }")
        {
            try
            {
                MissionSlotData dataSave = new MissionSlotData();
                // Parsed into a fresh object, then copied field by field so the existing data
                // object is kept.
                JsonUtility.FromJsonOverwrite(slotDataString, dataSave);
                this.data.missionId = dataSave.missionId;
                this.data.missionDataPrefs = dataSave.missionDataPrefs;
                this.data.timeWaitLeft = dataSave.timeWaitLeft;
                this.data.timeGameLeft = dataSave.timeGameLeft;
                // A negative id means no mission. Otherwise the pool mission restores itself from
                // this slot and becomes the slot's mission.
                if (data.missionId >= 0)
                {
                    manager.GetMissionById(data.missionId).Load(this);
                    this.mission = manager.GetMissionById(data.missionId);
                }
            }
            catch (System.InvalidCastException ex)
            {
                // Only InvalidCastException falls back to defaults here.
                Logger.LogWarning("MissionSlots", "Elemento mal parseado en Load: " + ex.Message);
                LoadDefault();
            }
        }
        else
        {
            LoadDefault();
        }
    }

    void LoadDefault()
    {
        // The manager returns an in-progress mission for defaults, so AssignMission starts play at
        // once even though doInTimeIn is false.
        this.data.missionId = -1;
        this.data.missionDataPrefs = null;
        this.data.timeWaitLeft = -1;
        this.data.timeGameLeft = -1;
        AssignMission(manager.GetNewMissionForSlot(this, true), false);
    }
    #endregion
}
