using UnityEngine;

/// <summary>
/// Lanza el guardado de los managers (y después el de la nube) al cambiar de escena, al pausar y al salir.
/// </summary>
public class AutoSave : MonoBehaviour {
    public delegate void AutoSaveCallBack();
    public static event AutoSaveCallBack OnAutosaveSignal;
    public static event AutoSaveCallBack OnAutosaveCloudSignal;

    void OnEnable()
    {
        LoadingScene.OnLoadingScene += OnLoadingScene;
    }

    void OnDisable()
    {
        LoadingScene.OnLoadingScene -= OnLoadingScene;
    }

    void OnLoadingScene(bool mustLaunchAutoSave)
    {
        if (mustLaunchAutoSave)
            LaunchAutoSave();
    }

    void OnApplicationPause(bool pause)
    {
        if (pause)
            LaunchAutoSave();
    }

    void OnApplicationQuit()
    {
        LaunchAutoSave();
    }

    public static void LaunchAutoSave()
    {
        // Primero cada manager vuelca sus datos, luego se guarda todo en local y en la nube
        if (OnAutosaveSignal != null)
            OnAutosaveSignal();
        if (OnAutosaveCloudSignal != null)
            OnAutosaveCloudSignal();
        PlayerPrefs.Save();
    }
}
