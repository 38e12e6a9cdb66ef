/*
 * Serializable record of locally saved progress metadata and tracked preference keys, read and
 * written by the cloud controller.
 */
using System;
using System.Collections.Generic;
[Serializable]
public class ManagerPlayerPrefsData
{
    public long lastTimeSaved;
    public string lastIdSaved;
    public string id;
    public string deviceName;
    public float playerGlobalPlayTime;
    public string idGooglePlay;

    public bool isPlayedYet;
    public List<string> keys = new List<string>();
    public void Reset () {
        lastTimeSaved = 0;
		// Keeps this device's id as the last saver.
		lastIdSaved = id;
		keys = new List<string>();
		playerGlobalPlayTime = 0;
        idGooglePlay = string.Empty;
    }
}
