/*
 * Serializable record of one gas station: an id and a visited flag. Each record is stored as its
 * own JSON entry in ManagerPlayerPrefs, under a key built from the bundle identifier and the id.
 * Visited sets the flag and saves at once.
 */
using System;
using UnityEngine;

[Serializable]
public class GasStationInfo
{ 
    public string id;
    public bool visited;
    
    /* Player prefs */
    private string playerPrefsKey 
    {
        get
        {
            return Application.bundleIdentifier + "_GasStations_" + id;
        }
    }

    public void Visited()
    {
        visited = true;
        Save();
    }

    #region Player Prefs
    public void Save()
    {
        Singleton<ManagerPlayerPrefs>.instance.SetString(playerPrefsKey, JsonUtility.ToJson(this));
    }

    public void Load()
    {
        string info = Singleton<ManagerPlayerPrefs>.instance.GetString(playerPrefsKey, string.Empty);
        // A missing entry or "{}" counts as no saved data and leaves visited false.
        if (info != string.Empty && info != "{}")
        {
            JsonUtility.FromJsonOverwrite(info, this);
        }
        else
        {
            // Por defecto
            visited = false;
        }
    }
    #endregion
}
