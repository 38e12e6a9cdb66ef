/*
 * Each time the row is enabled, fills the progress row with the number of visited gas stations out
 * of all known ones.
 */
using UnityEngine;
using System.Collections.Generic;

public class GUIWdGasStationsEntry : GUIWdExplorationEntry
{
    List<GasStationInfo> gasStationInfos;

    void OnEnable()
    {
        UpdateGUI();
    }

    private void UpdateGUI()
    {
        gasStationInfos = Singleton<ManagerPlayerProgress>.instance.gasStations.gasStationInfos;

        int total = gasStationInfos.Count;
        int amount = gasStationInfos.FindAll(x => x.visited == true).Count;

        base.UpdateGUI(total, amount);
    }
}
