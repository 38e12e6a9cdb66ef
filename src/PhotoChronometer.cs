/*
 * Resets photos on a timer by wrapping a ChronometerItemsController stored under a
 * bundle-identifier key, using the photo interval from EconomyManager. When the chronometer
 * reports the period is over, every photo is reset and the clock restarts. ManagerPlayerPrefs
 * stop-save signals are passed on to the chronometer.
 */
using UnityEngine;

public class PhotoChronometer : MonoBehaviour, ITimeable
{
    // Referencia al chrono de la aplicacion
    [SerializeField]
    private ChronometerItemsController chronoController;

    #region "ITimeable implementation"

    private string KEY_PLAYER_PREFS
    {
        get
        {
            return Application.bundleIdentifier + "_PhotoChronometer";
        }
    }

    private void OnEnable()
    {
        AutoLoad.OnAutoLoadSignal += Load;
        ManagerPlayerPrefs.OnStopSave += OnStopSave;
    }

    private void OnDisable()
    {
        AutoLoad.OnAutoLoadSignal -= Load;
        ManagerPlayerPrefs.OnStopSave -= OnStopSave;
    }

    private void Start()
    {
        Load();
    }

    void OnStopSave(bool mustStopToSave)
    {
        chronoController.StopSave(mustStopToSave);
    }

    private void Load()
    {
        // A new controller is built on each Load, on Start and on every AutoLoad signal, replacing
        // the serialized one and picking up the current interval.
        chronoController = new ChronometerItemsController(KEY_PLAYER_PREFS,Singleton<EconomyManager>.instance.photoDAO.GetTimeBetweentItems(), 0);
        chronoController.Load();

    }

    /* Implementacion interfaz */
    public void AddTime(double timeAmount)
    {
        // 1 Procesamos tiempo añadido a el crono y comprobamos si es necesario entregar foto
        if (chronoController.AddTime(timeAmount))
        {
            // 2 Entregamos foto
            Singleton<ManagerPlayerProgress>.instance.photos.ReloadPhotos();

            // 3 Reinciamos clock
            chronoController.Reload();
        }
    }
    #endregion
}
