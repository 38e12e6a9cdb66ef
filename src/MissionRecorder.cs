using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Pasa a las misiones de los slots lo que hace el jugador: las acrobacias del coche, rompibles, fotos, reparaciones, personalizaciones, dianas y retos.
/// </summary>
public class MissionRecorder : StuntReader
{
    // Velocidad lateral a partir de la que el coche derrapa (la de RVP)
    private const float DRIFT_SIDE_SPEED = 5f;

    private MissionsManager manager;
    private List<Mission> activeMissions = new List<Mission>();
    private VehicleParent vehicle;

    void OnEnable()
    {
        ManagerCarLoader.OnCarInstantiated += OnCarInstantiated;
        DRATAVIOStuntDetect.OnBreakableObjectHit += OnBreakableObjectHit;
        PhotoInfo.OnPhotoTaken += OnPhotoTaken;
        GasStationTrigger.OnGasStationCollected += OnGasStationCollected;
        GUIControllerWorkshop.OnCarCustomizationPay += OnCarCustomizationPay;
        ManagerBulleye.OnCollectionableInfoPicked += OnCollectionableInfoPicked;
    }

    void OnDisable()
    {
        ManagerCarLoader.OnCarInstantiated -= OnCarInstantiated;
        DRATAVIOStuntDetect.OnBreakableObjectHit -= OnBreakableObjectHit;
        PhotoInfo.OnPhotoTaken -= OnPhotoTaken;
        GasStationTrigger.OnGasStationCollected -= OnGasStationCollected;
        GUIControllerWorkshop.OnCarCustomizationPay -= OnCarCustomizationPay;
        ManagerBulleye.OnCollectionableInfoPicked -= OnCollectionableInfoPicked;
    }

    public void Init(MissionsManager manager)
    {
        this.manager = manager;
        activeMissions.Clear();
        manager.AddMissionsToMissionRecorder();
    }

    public void AddActiveMission(Mission mission)
    {
        activeMissions.Add(mission);
    }

    public void RemoveActiveMission(Mission mission)
    {
        activeMissions.Remove(mission);
    }

    public void RecordProgress(MissionType type, float progress)
    {
        foreach (Mission mission in activeMissions)
        {
            if (mission.missionData.mission == type)
            {
                mission.RecordProgress(progress);
            }
        }
    }

    // El coche nuevo pasa sus acrobacias a las misiones
    void OnCarInstantiated(Transform car)
    {
        DRATAVIOStuntDetect stuntDetect = car.GetComponentInChildren<DRATAVIOStuntDetect>();
        stuntDetect.SetStuntReader(this);
        stuntDetect.detecSkills(true);
        vehicle = car.GetComponentInChildren<VehicleParent>();
    }

    void FixedUpdate()
    {
        if (vehicle != null)
        {
            Singleton<MissionsManager>.instance.isDrifting = vehicle.groundedWheels > 0 && Mathf.Abs(vehicle.localVelocity.x) > DRIFT_SIDE_SPEED;
        }
    }

    public override void RecordStun(StunType type, float value)
    {
        switch (type)
        {
            case StunType.Drive:
                RecordProgress(MissionType.DRIVEN_DISTANCE, value);
                break;
            case StunType.Drift:
                RecordProgress(MissionType.DRIFT_DISTANCE, value);
                break;
            case StunType.Speeding:
                RecordProgress(MissionType.SPEED_LIMIT_TIME, value);
                break;
        }
    }

    public override void RegisterStun(StunType type, float value)
    {
        switch (type)
        {
            case StunType.Air:
                RecordProgress(MissionType.JUMP_COUNT, value);
                RecordProgress(MissionType.JUMP_TIME, value);
                RecordProgress(MissionType.JUMP_TIME_AT_ONCE, value);
                break;
            case StunType.Scratch:
                RecordProgress(MissionType.SCRATCH_COUNT, value);
                break;
            case StunType.Burnout:
                RecordProgress(MissionType.BURNOUT_TIME_AT_ONCE, value);
                break;
        }
    }

    void OnBreakableObjectHit(BreakablePropValue v)
    {
        RecordProgress(MissionType.DESTROY_BREAKABLES, (int)v.breakablePropType);
    }

    void OnPhotoTaken(PhotoInfo photoInfo)
    {
        RecordProgress(MissionType.PHOTO_COUNTER, 1);
    }

    void OnGasStationCollected(string gasStationId)
    {
        RecordProgress(MissionType.REPAIR_CAR, 1);
    }

    void OnCarCustomizationPay()
    {
        RecordProgress(MissionType.CUSTOMIZE_CAR, 1);
    }

    void OnCollectionableInfoPicked(BulleyeInfo info)
    {
        RecordProgress(MissionType.BULLEYE_COUNT, 1);
        RecordProgress(MissionType.BULLEYE_REWARD_COUNT, Singleton<ManagerBulleye>.instance.GetRewardByType(info.type).reward);
    }
}
