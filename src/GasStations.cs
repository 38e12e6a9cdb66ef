/*
 * Holds the list of GasStationInfo records and an amountToTravel price. Every record is reloaded
 * from player prefs on Start and on each AutoLoad signal, and a record can be looked up by id.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GasStations : MonoBehaviour {	
	public List<GasStationInfo> gasStationInfos;
    public Price amountToTravel;

    #region Player prefs
    private void OnEnable()
    {
        AutoLoad.OnAutoLoadSignal += Load;
    }

    private void OnDisable()
    {
        AutoLoad.OnAutoLoadSignal -= Load;
    }
    #endregion

    private void Start()
    {
        Load();
    }

    /// <summary>
    /// Returns null when no record has the id. The list is copied to an array on every call.
    /// </summary>
    public GasStationInfo GetGasStationInfoById(string gasStationId)
    {
        // Array found
        return Array.Find(gasStationInfos.ToArray(), x => x.id == gasStationId);
    }

    private void Save()
    {
        foreach(var gi in gasStationInfos)
        {
            gi.Save();
        }
    }

	private void Load()
    {
        foreach (var gi in gasStationInfos)
        {
            gi.Load();
        }
    }
}
