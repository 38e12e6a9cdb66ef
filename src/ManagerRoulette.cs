using UnityEngine;

/// <summary>
/// Ruleta gratis: el crono hasta la siguiente tirada, el premio que aún no se ha reclamado y el panel.
/// </summary>
public class ManagerRoulette : Singleton<ManagerRoulette>, ITimeable
{
    public delegate void RouletteAvaliableCallBack();
    public static event RouletteAvaliableCallBack OnRouletteAvaliable;

    public ChronometerItemsController chronoController;

    /// <summary> Premio que ha tocado y no se ha dado aún (se guarda por si se sale de la app). </summary>
    public Prize prizeNotClaimed;

    [Header("PANEL RULETA A INSTANCIAR")]
    public GameObject pnRoulette;
    private GameObject pnRouletteDummy;

    [Header("AVISO DE RULETA DISPONIBLE")]
    public GameObject pnNotifyRoulette;

    [HideInInspector]
    public bool isPlayerProgressOpened;

    string KEY_PLAYER_PREFS
    {
        get { return Application.bundleIdentifier + "_ManagerRoulette"; }
    }

    public bool isRouletteAvailable
    {
        get { return chronoController.data.isAvailable; }
    }

    void OnEnable()
    {
        AutoLoad.OnAutoLoadSignal += Load;
        ManagerPlayerPrefs.OnStopSave += OnStopSave;
    }

    void OnDisable()
    {
        AutoLoad.OnAutoLoadSignal -= Load;
        ManagerPlayerPrefs.OnStopSave -= OnStopSave;
    }

    void Start()
    {
        Load();
    }

    private void OnStopSave(bool mustStopToSave)
    {
        chronoController.StopSave(mustStopToSave);
    }

    private void Load()
    {
        chronoController = new ChronometerItemsController(KEY_PLAYER_PREFS, Singleton<EconomyManager>.instance.rouletteDAO.GetTimeBetweenItems(), 0);
        chronoController.Load(true);

        string json = Singleton<ManagerPlayerPrefs>.instance.GetString(KEY_PLAYER_PREFS + "_PRIZE", string.Empty);
        prizeNotClaimed = json != string.Empty ? JsonUtility.FromJson<Prize>(json) : null;
    }

    public void AddTime(double timeAmount)
    {
        if (chronoController.AddTime(timeAmount))
        {
            if (OnRouletteAvaliable != null)
                OnRouletteAvaliable();

            // Aviso de ruleta lista, salvo con el progreso del jugador o la ruleta abiertos
            if (!isPlayerProgressOpened && pnRouletteDummy == null && UIRootController.currentUIRoot != null)
                NGUITools.AddChild(UIRootController.currentUIRoot, pnNotifyRoulette);
        }
    }

    public void SetPrizeWinned(Prize prize)
    {
        prizeNotClaimed = prize;
        Singleton<ManagerPlayerPrefs>.instance.SetString(KEY_PLAYER_PREFS + "_PRIZE", prize != null ? JsonUtility.ToJson(prize) : string.Empty);
    }

    /// <summary>
    /// Gasta la tirada gratis: empieza la cuenta atrás hasta la siguiente.
    /// </summary>
    public void TakeRoulette()
    {
        chronoController.Reload();
    }

    public void LaunchRoulette()
    {
        if (pnRouletteDummy == null)
        {
            pnRouletteDummy = NGUITools.AddChild(UIRootController.currentUIRoot, pnRoulette);
        }
        else
        {
            pnRouletteDummy.gameObject.SetActive(true);
        }
    }

    public void CloseRoulette()
    {
        if (pnRouletteDummy != null)
        {
            Destroy(pnRouletteDummy);
        }
    }
}
