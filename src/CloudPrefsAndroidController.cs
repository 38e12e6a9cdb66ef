using UnityEngine;

/// <summary>
/// Sincronización de preferencias con la nube en Android (Google Play Games).
/// </summary>
public class CloudPrefsAndroidController : CloudPrefsController {

    public override void ShowConflictData()
    {
        if (currentUIRoot != null && isLocalAndGoogleSameAccount)
        {
            GameObject temporalCanvas = NGUITools.AddChild(currentUIRoot, wdCloudConflict);
            temporalCanvas.GetComponentInChildren<GUIWdCloudConflict>().Init(GetPreferences(), cloudDataPrefs);
        }
    }

    public override void ReadDataDaily()
    {
        Logger.Log(TAG, "ReadDataDaily local [id:" + prefsData.idGooglePlay + ", device:" + prefsData.lastIdSaved + ", time:" + prefsData.playerGlobalPlayTime + "] cloud [id:" + cloudDataPrefs.idGooglePlay + ", device:" + cloudDataPrefs.id + ", time:" + cloudDataPrefs.playerGlobalPlayTime + "]");
        canReadData = false;
        if (isLocalAndGoogleSameAccount)
        {
            // Conflicto si la nube viene de otro dispositivo o lleva más tiempo jugado que local
            if (prefsData.lastIdSaved != cloudDataPrefs.id || prefsData.playerGlobalPlayTime < cloudDataPrefs.playerGlobalPlayTime)
                LaunchConflictBetweentData();
            else
                DiscardCloudData();
        }
        else if (isLocalUserLoged)
        {
            LaunchConflictBetweentUser();
        }
        else
        {
            DiscardUnknowReason();
        }
    }
}
