using UnityEngine;

/// <summary>
/// Gacha gratis: el crono hasta la siguiente tirada y el panel.
/// </summary>
public class ManagerGacha : Singleton<ManagerGacha>, ITimeable
{
    public delegate void GachaAvaliableCallBack();
    public static event GachaAvaliableCallBack OnGachaAvaliable;

    public ChronometerItemsController chronoController;

    [Header("PANEL GACHA A INSTANCIAR")]
    public GameObject prefabGacha;
    [HideInInspector]
    public GameObject pnGacha;

    string KEY_PLAYER_PREFS
    {
        get { return Application.bundleIdentifier + "_ManagerGacha"; }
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
        chronoController = new ChronometerItemsController(KEY_PLAYER_PREFS, Singleton<EconomyManager>.instance.gachaDAO.GetTimeBetweenItems(), 0);
        chronoController.Load(true);
    }

    public void AddTime(double timeAmount)
    {
        if (chronoController.AddTime(timeAmount) && OnGachaAvaliable != null)
        {
            OnGachaAvaliable();
        }
    }

    public void LaunchGacha()
    {
        if (pnGacha == null)
        {
            pnGacha = NGUITools.AddChild(UIRootController.currentUIRoot, prefabGacha);
        }
        else
        {
            pnGacha.gameObject.SetActive(true);
        }
    }

    public void CloseGacha()
    {
        if (pnGacha != null)
        {
            Destroy(pnGacha);
        }
    }
}
