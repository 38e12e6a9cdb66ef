using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Configuración remota del juego (servidores de hora, promoción cruzada, anuncios, valoración), leída de data/RemoteConfiguration.json.
/// </summary>
public class RemoteConfiguration : Singleton<RemoteConfiguration> {
    private const string FILE_NAME = "data/RemoteConfiguration.json";

    public delegate void RemoteConfigurationLoadCallBack();
    public static event RemoteConfigurationLoadCallBack OnRemoteConfigurationLoad;

    [Header("Hora de internet")]
    public string[] servers;

    [Header("Promoción cruzada")]
    public int crosspromoStatus;
    public int crosspromoForcedImage;
    public string crosspromoForcedTitle;
    public string crosspromoForcedLink;
    public int crosspromoNormalMenuFirstTime;
    public int crosspromoNormalMenuTimes;
    public int crosspromoNormalMenuImage;
    public string crosspromoNormalMenuTitle;
    public string crosspromoNormalMenuLink;
    public bool crosspromoNormalPauseModePersistent;
    public int crosspromoNormalPauseImage;
    public string crosspromoNormalPauseTitle;
    public string crosspromoNormalPauseLink;

    [Header("Anuncios")]
    public bool globalBanner;
    public bool adplacementIngamePause;
    public bool adplacementMenuToGarage;
    public bool adplacementChallengeScorePanel;
    public bool adplacementWorkshopEnter;
    public bool adplacementTopbarSettings;

    [Header("Valoración")]
    public bool rateUsEnable;
    public string rateUsLink;

    void Awake()
    {
        JsonUtility.FromJsonOverwrite(File.ReadAllText(SceneManager.FindFile(FILE_NAME)), this);
        if (OnRemoteConfigurationLoad != null)
            OnRemoteConfigurationLoad();
    }
}
