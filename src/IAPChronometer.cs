using UnityEngine;

/// <summary>
/// Cuenta atrás de la oferta por tiempo limitado (bundle y ofertas de coches) y de la espera hasta la siguiente.
/// </summary>
public class IAPChronometer : Singleton<IAPChronometer>, ITimeable {
    public float timeOffer = 86400;     // Lo que dura la oferta (24 h)
    public float timeWaiting = 43200;   // Lo que tarda en salir la siguiente (12 h)

    public ChronometerItemsController chronoController;
    public ChronometerItemsController chronoControllerWaiting;

    private string KEY_PLAYER_PREFS
    {
        get { return Application.bundleIdentifier + "_IAPChronometer"; }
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

    void OnStopSave(bool mustStopToSave)
    {
        chronoController.StopSave(mustStopToSave);
        chronoControllerWaiting.StopSave(mustStopToSave);
    }

    void Load()
    {
        // La primera oferta ya está activa al empezar
        chronoController = new ChronometerItemsController(KEY_PLAYER_PREFS, timeOffer);
        chronoController.Load(false);
        chronoControllerWaiting = new ChronometerItemsController(KEY_PLAYER_PREFS + "_WAITING", timeWaiting);
        chronoControllerWaiting.Load(true);
    }

    public void AddTime(double timeAmount)
    {
        if (chronoController.AddTime(timeAmount))
        {
            // Se acaba la oferta: se retira y empieza la espera
            Singleton<ManagerBundle>.instance.ReloadBunde();
            Singleton<ManagerCarDiscountOffer>.instance.ReloadCarOffers();
            chronoControllerWaiting.Reload();
        }
        else if (chronoControllerWaiting.AddTime(timeAmount))
        {
            // Se acaba la espera: nuevas ofertas, con su tiempo
            Singleton<ManagerBundle>.instance.ActiveBundle();
            Singleton<ManagerCarDiscountOffer>.instance.ActiveCarOffers();
            chronoController.Reload();
        }
    }
}
