using UnityEngine;

/// <summary>
/// Lógica de la escena de juego: sus escenas aditivas, la pausa, el paso entre modo libre y reto y el último punto de foto usado.
/// </summary>
public class Scene2GameLogic : MonoBehaviour {
    public delegate void GameModeCallBack();
    public static event GameModeCallBack OnChallengeModeEnter;
    public static event GameModeCallBack OnFreeModeEnter;

    private static Scene2GameLogic _instance;
    public static Scene2GameLogic instance
    {
        get
        {
            if (_instance == null)
                _instance = FindObjectOfType<Scene2GameLogic>();
            return _instance;
        }
    }

    public AditiveScene[] AditiveScenes;
    public Transform directionalLightWorld;
    // Controles del coche del jugador, que se instancia al cargar la escena
    private DriveInput _vehicleAxesInput;
    public DriveInput vehicleAxesInput
    {
        get
        {
            if (_vehicleAxesInput == null)
                _vehicleAxesInput = FindObjectOfType<DriveInput>();
            return _vehicleAxesInput;
        }
    }
    public UIWidget pnEntryPoints;
    public UIWidget pnLevelUp;

    [HideInInspector] public bool onChallenge;
    [HideInInspector] public bool isLevelUp;
    [HideInInspector] public bool mapFromRadar;
    [HideInInspector] public bool forcedOrbit;

    private PhotoEntryPointBehaviour lastEntryPhotoPointUsed;

    void Start()
    {
        Singleton<ManagerCarLoader>.instance.InstantiateCar();
        if (AditiveScenes.Length > 0)
            Singleton<ManagerScenes>.instance.LoadAditiveScene(AditiveScenes);
    }

    public void Pause()
    {
        Time.timeScale = 0;
    }

    public void EndPause()
    {
        Time.timeScale = 1;
    }

    public void ChallengeModeEnter()
    {
        onChallenge = true;
        GUIControllerGame.instance.UpdateGUIChallenge(true);
        if (OnChallengeModeEnter != null)
            OnChallengeModeEnter();
    }

    public void FreeModeEnter()
    {
        onChallenge = false;
        GUIControllerGame.instance.UpdateGUIChallenge(false);
        if (OnFreeModeEnter != null)
            OnFreeModeEnter();
    }

    public void SetLastEntryPhotoPointUsed(PhotoEntryPointBehaviour photoEntryPoint)
    {
        lastEntryPhotoPointUsed = photoEntryPoint;
    }

    public PhotoEntryPointBehaviour GetLastEntryPhotoPointUsed()
    {
        return lastEntryPhotoPointUsed;
    }
}
