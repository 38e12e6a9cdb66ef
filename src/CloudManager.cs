/*
 * Routes save-game downloads and uploads through a GooglePlayCloud component and passes the
 * results on to subscribers through static events. Awake calls Init only when the stored COPPA
 * flag is set, and until Init runs cloudService is null, so LoadGame and WriteData return without
 * doing anything. A WriteData call made while an upload is in flight only sets mustSave and raises
 * OnGameCloudMustSaved(true). When GameCloudSaved later receives false with mustSave set, it
 * clears the flag and starts a new save through ManagerPlayerPrefs' cloud controller.
 */
using System;
using System.Text;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public class CloudManager : Singleton<CloudManager>
{
    private static string TAG = "CloudManager";

    SaveCloud cloudService;

    //GameServices datasave sending
    public bool isSaving;
    public bool mustSave;

    public static event CloudReadData OnCloudReadData;
    public static event OnGameCloudSavedCallback OnGameCloudSaved;
    public static event OnGameCloudMustSavedCallback OnGameCloudMustSaved;

    void Awake()
    {
        // If this flag is false, the component stays without a cloud service until some other
        // caller invokes Init.
        if (ObscuredPrefs.GetBool(ManagerPlayerPrefs.COPPA_ALREADY_SHOWED)) {
            Init();
        }
    }

    public void Init()
    {
        cloudService = gameObject.AddComponent<GooglePlayCloud>();
    }

    void OnEnable()
    {
        // Both flags reset on every enable, so a save still pending while the component was
        // disabled is forgotten.
        isSaving = false;
        mustSave = false;
    }

    // This function will download game data! 
    public void LoadGame()
    {
        Logger.Log(TAG, "Downloading game data..");
        if (cloudService == null)
        {
            return;
        }

        cloudService.LoadData();
    }

    public void WriteData(string datas, TimeSpan totalPlaytime)
    {
        if (cloudService == null)
        {
            return;
        }

        // The string passed in this case is not kept; the later retry builds its own data through
        // cloudController.SaveCloud.
        if (isSaving)
        {
            mustSave = true;
            if (OnGameCloudMustSaved != null)
                OnGameCloudMustSaved(true);
            Logger.Log(TAG, "Must waiting to finish WriteData game...");
            return;
        }

        Logger.Log(TAG, "WriteData new data game...");
        isSaving = true;
        if (OnGameCloudMustSaved != null)
            OnGameCloudMustSaved(false);

        cloudService.WriteData(Encoding.UTF8.GetBytes(datas), totalPlaytime);
    }


    public void CloudReadData(string data)
    {
        Logger.Log(TAG, "CloudReadData: " + data);
        //Take The data from Cloud and send triggers data
        if (OnCloudReadData != null)
            OnCloudReadData(data);
    }

    public void GameCloudSaved(bool saving)
    {
        //Launch saving msg
        if (OnGameCloudSaved != null)
            OnGameCloudSaved(saving);

        // Subscribers are notified before isSaving changes, so during the event isSaving still
        // holds the previous state.
        isSaving = saving;
        if (!saving && mustSave)
        {
            mustSave = false;
            Singleton<ManagerPlayerPrefs>.instance.cloudController.SaveCloud();
            Logger.Log(TAG, "WriteData new data game because we have waiting to saved");
        }
    }

    public delegate void OnGameCloudMustSavedCallback(bool mustSave);

    public delegate void OnGameCloudSavedCallback(bool saving);
}
