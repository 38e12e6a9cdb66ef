using UnityEngine;

/// <summary>
/// Base de las misiones: sus datos de economía, su progreso guardado y el slot que la lleva.
/// </summary>
public abstract class Mission : MonoBehaviour
{
    public MissionData missionData;
    public MissionDataPrefs missionDataPrefs = new MissionDataPrefs();
    public MissionSlot missionSlot;

    public abstract void RecordProgress(float progress);
    public abstract bool CheckProgress();

    // Vuelve a la pool sin progreso
    public virtual void ResetProgress()
    {
        missionDataPrefs.state = MissionState.UNASSIGNED;
        missionDataPrefs.currentValue = 0;
    }

    public void AssignSlot(MissionSlot slot)
    {
        missionSlot = slot;
    }

    // Recupera el progreso que guardó su slot
    public void Load(MissionSlot slot)
    {
        missionDataPrefs = slot.data.missionDataPrefs;
        AssignSlot(slot);
    }

    // Cobra el premio de la misión completada (doble si isX2) y el slot pasa a otra misión
    public void Claim(bool isX2)
    {
        if (missionDataPrefs.state != MissionState.COMPLETED)
            return;

        MissionSlot slot = missionSlot;
        Singleton<ManagerBilling>.instance.Give(missionDataPrefs.rewardData.currency, missionDataPrefs.rewardData.amount * (isX2 ? 2 : 1));
        Singleton<ManagerAnalitycs>.instance.MissionClaim(missionData.id, missionData.mission, missionData.targetValue, (int)(slot.SlotID.y + 2 * slot.SlotID.z), missionDataPrefs.rewardData.amount * (isX2 ? 2 : 1), isX2);
        ResetProgress();
        slot.manager.MissionSkip(slot);
        slot.manager.MissionCompleted(slot);
    }
}
