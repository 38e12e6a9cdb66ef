/*
 * Tracks a countdown to the next gas station and a count of available stations, advanced by
 * AddTime as an ITimeable. When the countdown reaches zero, it is refilled with the
 * AdsPlayerManager interval, the count rises but is capped at MAX_ITEMS_AVAILABLE, and
 * OnGasStationAvaliable subscribers are notified. UseGasStation sets the count and persists the
 * state as JSON through ManagerPlayerPrefs. Load restores the state on Start and on every AutoLoad
 * signal.
 */
using UnityEngine;

public class GasStationChronoData
{
    [HideInInspector]
    public double timeToNext;

    [HideInInspector]
    public int gasStationAvailable;
}

public class GasStationChronoController : Singleton<GasStationChronoController>, ITimeable
{
    public delegate void GasStationAvaliableCallBack();
    public event GasStationAvaliableCallBack OnGasStationAvaliable;

    public GasStationChronoData data = new GasStationChronoData();

    /* Instancia usada para saber el progreso en los gasStation actuales*/    
    public int MAX_ITEMS_AVAILABLE = 1;

    public void AddTime(double timeAmount)
    {
        data.timeToNext -= timeAmount;
        // A single call resets the countdown at most once, so a large amount still adds only one
        // station. For example, timeToNext 10 with AddTime(25) gives -15, which resets to the
        // interval and adds one to the count. AddTime never calls Save.
        if (data.timeToNext <= 0)
        {
            // Reiniciamos el crono, añadimos el gas
            data.timeToNext = Singleton<AdsPlayerManager>.instance.timeFuelStation;
            data.gasStationAvailable += 1;

            //Verificamos que no se pase del maximo, si se pasa lo reseteamos a dicho valor
            if (data.gasStationAvailable > MAX_ITEMS_AVAILABLE)
            {
                data.gasStationAvailable = MAX_ITEMS_AVAILABLE;
            }

            // Lanzamos evento
            if (OnGasStationAvaliable != null)
            {
                OnGasStationAvaliable();
            }
        }
    }


    /// <summary>
    /// The countdown resets only when restartCounter is true. The count is then set to 1 when the
    /// configured interval is zero or negative, and to 0 otherwise, before saving.
    /// </summary>
    public void UseGasStation(bool restartCounter)
    {
        float timeFuelStation = Singleton<AdsPlayerManager>.instance.timeFuelStation;

        if (restartCounter)
        {
            data.timeToNext = Singleton<AdsPlayerManager>.instance.timeFuelStation;
        }

        // Si estamos al limite de gasStation al coger uno, reiniciamos el counter
        if (timeFuelStation <= 0)
        {
            data.gasStationAvailable = 1;
        }
        else
        {
            data.gasStationAvailable = 0;
        }
        

        // Guardamos
        Save();
    }




    #region "Player prefs"
    private string playerPrefsKey
    {
        get
        {
            return Application.bundleIdentifier + "_GasStationChronoController";
        }
    }

    private void Start()
    {
        Load();
    }

    private void OnEnable()
    {
        AutoLoad.OnAutoLoadSignal += Load;
    }

    private void OnDisable()
    {
        AutoLoad.OnAutoLoadSignal -= Load;
    }

    private void Save()
    {
        Singleton<ManagerPlayerPrefs>.instance.SetString(playerPrefsKey, JsonUtility.ToJson(data));
    }

    private void Load()
    {
        string info = Singleton<ManagerPlayerPrefs>.instance.GetString(playerPrefsKey, string.Empty);
        if (info != string.Empty)
        {
            // Parsing into a temporary object lets each field be copied into data one at a time
            // instead of overwriting it wholesale.
            GasStationChronoData loaded = new GasStationChronoData();
            JsonUtility.FromJsonOverwrite(info, loaded);
            data.timeToNext = loaded.timeToNext;

            //Si tenemos el crono a 0, marcamos el gasStation a 1 directamente
            if (data.timeToNext <= 0)
            {
                data.gasStationAvailable = 1;
            }
            else
            {
                data.gasStationAvailable = loaded.gasStationAvailable;
            }
        }
        else
        {
            LoadDefault();
        }
    }

    /// <summary>
    /// Used when nothing is stored: the countdown gets a full interval and no station is available.
    /// </summary>
    private void LoadDefault()
    {
        data.timeToNext = Singleton<AdsPlayerManager>.instance.timeFuelStation;
        data.gasStationAvailable = 0;
    }

    #endregion
}
