/*
 * Debug action that passes its configured mission type and slot to
 * MissionsManager.TestUpdateMissionSlot.
 */
using UnityEngine;

public class TestingLogicMission : MonoBehaviour {

    public int slot;
    public MissionType type;

    public void LaunchMission()
    {
        Singleton<MissionsManager>.instance.TestUpdateMissionSlot(type, slot);
    }
}
