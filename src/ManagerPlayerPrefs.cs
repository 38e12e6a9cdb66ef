using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Clase para gestinar el guardado en memoria temporal,preferencias y en player prefs
/// </summary>
public class ManagerPlayerPrefs : Singleton<ManagerPlayerPrefs>
{
    #region Define
    // Codigo de salvado de preferencias del juego
    public static string COPPA_ALREADY_SHOWED = "KEY_COPPA";
    #endregion

    #region Callback
    /// <summary>
    /// Static events outlive any one instance, so listeners must unsubscribe themselves.
    /// </summary>
    public delegate void PlayerPrefsCloudCallBack();

    public delegate void StopSaveCallBack(bool isStoped);
    #endregion

    #region Event Manager
    public static StopSaveCallBack OnStopSave;
    public static PlayerPrefsCloudCallBack OnPlayerPrefsCloudInitialized;
    #endregion

    #region Variables
    private string TAG = "ManagerPlayerPrefs";    
    /// <summary>
    /// Realtime seconds already added to playerGlobalPlayTime.
    /// </summary>
    private float realTimeYetAdded;
    #endregion
       
    #region Parametros propios
    //Datos generales preferencias
    public ManagerPlayerPrefsData prefsData = new ManagerPlayerPrefsData();

    // Objeto encargado de encriptar datos preferencias
    private PlayerPrefsObscure controller = new PlayerPrefsObscure();

    // Estado de este dispositivo si este en modo challenge
    public bool isInChallengeMode = false;

    /* Gestiona todos los aspectos relacionados con la subida y descarga del PlayerPrefs en la nube.JSON */
    public CloudPrefsController cloudController;
    #endregion

    // Elementos usados para mostrar avisos en preferencias    
    [Header("Paneles de conflictos")]
    public GameObject wdCloudConflict;
    public GameObject wdOverriteData;
    public GameObject wdLoginCanceled;
    public GameObject wdCloudConflictBetweenAccounts;

    #region "Getter & setter"

    // Saber Id segrion local
    private string GLOBAL_KEY
    {
        get
        {
            return Application.bundleIdentifier + ".ManagerPlayerPrefs";
        }
    }

    // Saber si el usuario esta logado con sus datos
    public bool isLocalUserLoged
    {
        get
        {
            // Logged in means a Google Play id has been stored locally.
            return prefsData.idGooglePlay != string.Empty && prefsData.idGooglePlay.Length > 0;
        }
    }
    #endregion

    #region "Funciones de la clase padre"

    /// <summary>
    /// Returns seconds since the previous call and moves the marker forward. For example, a call at
    /// 120 s returns 120, and a later call at 150 s returns 30. Any call outside Save drops that
    /// interval from the play time.
    /// </summary>
    private float getTimePlayed()
    {
        float ret = Time.realtimeSinceStartup - realTimeYetAdded;
        realTimeYetAdded = Time.realtimeSinceStartup;
        return ret;
    }

    private void OnEnable()
    {
        AutoSave.OnAutosaveCloudSignal += SaveLocalAndCloud;
    }

    private void OnDisable()
    {
        AutoSave.OnAutosaveCloudSignal -= SaveLocalAndCloud;
    }

    private void Start()
    {
        Logger.Log(TAG, "Checking user logged ");        

        realTimeYetAdded = 0;
        isInChallengeMode = false;

        // Load runs before Init so that CheckUserLogged sees the stored Google Play id.
        Load();

        // Cloud setup runs only once the COPPA flag is set. Otherwise the initialized event still
        // fires so that listeners are not left waiting.
        if (CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetBool(COPPA_ALREADY_SHOWED, false))
        {
            Init();
        }
        else
        {
            if (OnPlayerPrefsCloudInitialized != null)
            {
                OnPlayerPrefsCloudInitialized();
            }
        }
    }

    /* A llamar para cargar los datos salvados del jugador luego de inicializar la publicidad de Unity */
    public void Init()
    {
        // The conflict panels are handed over before the event fires and before any login can show
        // a conflict.
        cloudController.Init(wdCloudConflict, wdOverriteData, wdLoginCanceled, wdCloudConflictBetweenAccounts);

        if(OnPlayerPrefsCloudInitialized != null)
        {
            OnPlayerPrefsCloudInitialized();
        }

        CheckUserLogged();
    }

    public void ClearCloudPrefs()
    {
        cloudController.ClearCloudPrefs();
    }

    /* Si la app es minimizada en android borramos el archivo temporalmente, y despues de recuperar el control
    procedemos a descargar CLOUD SAVE si es posible */
    void OnApplicationPause(bool pause)
    {
        // Pausing clears the cloud prefs. Resuming logs a known user in again, and
        // OnAuthenticateResult then downloads the cloud data.
        if(pause == true)
        {
            Logger.Log(TAG, "Removing data prefs");
            ClearCloudPrefs();
        }
        else
        {
            if(isLocalUserLoged == true)
            {
                Logger.Log(TAG, "Esta logado en este juego por tanto procedemos a descargar datos de la nube: " + prefsData.idGooglePlay);
                Singleton<ManagerSocial>.instance.Login(OnAuthenticateResult, false);
            }
        }
    }

    /* Comprobamos si el juego esta logado con Google Play-Game */
    private void CheckUserLogged()
    {
        if(isLocalUserLoged == true)
        {
            Logger.Log(TAG, "Esta logado en este juego por tanto procedemos a descargar datos de la nube: " + prefsData.idGooglePlay);
            Singleton<ManagerSocial>.instance.Login(OnAuthenticateResult, false);
        }
    }

    /* Evaluamos si el login con Google-Play ha sido satisfactorio */
    void OnAuthenticateResult(bool _success)
    {
        if (_success)
        {
            /* Si la cuenta local esta a vacio, es la primera vez que el jugador se loga asi que le asociamos la cuenta de play services */
            string localId = prefsData.idGooglePlay;
            // The account is accepted when no id is stored yet or the id matches. A different
            // account shows a conflict instead. A failed login does nothing.
            if (localId == string.Empty || prefsData.idGooglePlay == Singleton<ManagerSocial>.instance.PlayerId())
            {
                Logger.Log(TAG, "Download cloud after success login: " + Singleton<ManagerSocial>.instance.PlayerId() );
                prefsData.idGooglePlay = Singleton<ManagerSocial>.instance.PlayerId();

                // Le diremos que ya puede empezar a volcar los datos a la nube
                cloudController.canReadData = true;
                cloudController.GetCloud();
                
            }
            else
            {
                Logger.Log(TAG, "ShowConflictDifferentUser local: " + prefsData.idGooglePlay + " google: " + Singleton<ManagerSocial>.instance.PlayerId());
                cloudController.ShowConflictDifferentUser();
            }
        }           
    }
    #endregion

    #region "Funciones"

    /*
     * Funciones para guardar en Player preferencias versiones encryptadas
     * */
    public void SetFloat(string key, float value)
    {
        controller.SetFloat(key, value);
        // The Set methods also record the key in prefsData.keys. That list reaches storage only on
        // the next Save.
        AddKey(key, true);
    }

    public void SetInt(string key, int value)
    {
        controller.SetInt(key, value);
        AddKey(key, true);
    }
                
    public void SetString(string key, string value)
    {
        controller.SetString(key, value);
        AddKey(key, true);
    }

    public void SetBool(string key, bool value)
    {
        controller.SetBool(key, value);
        AddKey(key, true);
    }

    public float GetFloat(string key, float defaultValue)
    {
        return controller.GetFloat(key, defaultValue);
    }

    public int GetInt(string key, int defaultValue)
    {
        return controller.GetInt(key, defaultValue);
    }

    public int GetInt(string key)
    {
        return controller.GetInt(key);
    }

    public string GetString(string key, string defaultValue)
    {
        return controller.GetString(key, defaultValue);
    }

    public string GetString(string key)
    {
        return controller.GetString(key);
    }

    public bool GetBool(string key, bool defaultValue = false)
    {
        return controller.GetBool(key, defaultValue);
    }


    public bool HasKey(string key)
    {
        return controller.HasKey(key);
    }

    private string EncryptedKey(string key)
    {
        return controller.EncryptedKey(key);
    }




    /*
    * Funciones para guardar en Player preferencias 
    * */

    /* GETTERS & SETTERS */
    private void SetFloatUnity(string key, float value)
    {
        PlayerPrefs.SetFloat(key, value);
        AddKey(key, false);
    }

    private void SetIntUnity(string key, int value)
    {
        PlayerPrefs.SetInt(key, value);
        AddKey(key, false);
    }

    private void SetIntUnity(string key)
    {
        PlayerPrefs.SetInt(key, 0);
        AddKey(key, false);
    }

    private void SetStringUnity(string key, string value)
    {
        PlayerPrefs.SetString(key, value);
        AddKey(key, false);
    }

    private void SetStringUnity(string key)
    {
        PlayerPrefs.SetString(key, string.Empty);
        AddKey(key, false);
    }
    private void SetBoolUnity(string key, bool value)
    {
        SetIntUnity(key, value ? 1 : 0);
    }
    private float GetFloatUnity(string key)
    {
        return PlayerPrefs.GetFloat(key);
    }

    private float GetFloatUnity(string key, float defaultValue)
    {      
        return PlayerPrefs.GetFloat(key, defaultValue);
    }

    private int GetIntUnity(string key)
    {
        return PlayerPrefs.GetInt(key);
    }

    private int GetIntUnity(string key, int defaultValue)
    {
        return PlayerPrefs.GetInt(key, defaultValue);
    }

    private string GetStringUnity(string key, string defaultValue)
    {
        return PlayerPrefs.GetString(key, defaultValue);
    }

    private string GetStringUnity(string key)
    {
        return PlayerPrefs.GetString(key);
    }

    private bool GetBoolgUnity(string key, bool value)
    {
        // Stored as 1 or 0. Any value other than 1 reads as false.
        return PlayerPrefs.GetInt(key, value ? 1 : 0) == 1 ? true : false;
    }

    /// <summary>
    /// Obscured writes record the encrypted key name and plain writes the raw name, so keys lists
    /// names as they sit in storage, each once.
    /// </summary>
    private void AddKey(string key, bool useControllerPrefs)
    {
        if(useControllerPrefs)
        {
            if (prefsData.keys.Contains(EncryptedKey(key)) == false)
            {
                prefsData.keys.Add(EncryptedKey(key));
            }
        }
        else
        {
            if (prefsData.keys.Contains(key) == false)
            {
                prefsData.keys.Add(key);
            }
        }       
    }

    /// <summary>
    /// Adds the play time since the last save, then writes all of prefsData under GLOBAL_KEY.
    /// </summary>
    public void Save()
    {
        prefsData.playerGlobalPlayTime += getTimePlayed();
        controller.SetString(GLOBAL_KEY, JsonUtility.ToJson(prefsData));
    }

    /// <summary>
    /// Writes without adding play time, then reloads, so that prefsData matches what was stored.
    /// </summary>
    public void SaveOnReset()
    {
        controller.SetString(GLOBAL_KEY, JsonUtility.ToJson(prefsData));

        Load();
    }

    /* Guarda los cambios bien sea en local como en la nube */
    private void SaveLocalAndCloud()
    {
        // Guardando en local
        Save();

        // Guardando en la nube
        cloudController.SaveCloud();
    }
    #endregion

    #region "DataBase"

    /* Carga la informacion salvada en memoria persistente, extrae en formato JSON liberando
    * de esta forma que podemos aumentar en futuras versiones nuevos saved sin perder los ya creados */
    public void Load()
    {
        /* 1 Cargamos los datos de forma segura */
        string dataObscure = controller.GetString(GLOBAL_KEY, string.Empty);
        // An empty value or "{}" means nothing was saved, so defaults are used.
        if (dataObscure != string.Empty && dataObscure != "{}")
        {
            ManagerPlayerPrefsData loaded = new ManagerPlayerPrefsData();
            // Only the fields copied below are restored. A field added to ManagerPlayerPrefsData
            // must also be copied here, or it keeps its current value.
            JsonUtility.FromJsonOverwrite(dataObscure, loaded);
            prefsData.lastTimeSaved = loaded.lastTimeSaved;
            prefsData.id = loaded.id;
            prefsData.lastIdSaved = loaded.lastIdSaved;
            prefsData.deviceName = loaded.deviceName;
            prefsData.keys = loaded.keys;
            prefsData.idGooglePlay = loaded.idGooglePlay;
            prefsData.playerGlobalPlayTime = loaded.playerGlobalPlayTime;
            prefsData.isPlayedYet = loaded.isPlayedYet;
        }
        else
        {
            LoadDefaultData();
        }
    }
    /* Si no existe el elemento en el path inicializamos todos los campos requeridos */
    private void LoadDefaultData()
    {
        prefsData.Reset();

        // Stored as DateTime.ToBinary, so it must be read back with DateTime.FromBinary.
        prefsData.lastTimeSaved = DateTime.Now.ToBinary();
        // A fresh install starts with both id and lastIdSaved set to the device id.
        prefsData.id = prefsData.lastIdSaved = getDeviceID();

        // Obtenemos nombre dispositivo local       
        try
        {
            prefsData.deviceName = SystemInfo.deviceModel;
        }
        catch (Exception searchException)
        {
            Logger.LogWarning("ManagerPlayerPrefs", "Elemento mal parseado en Load: " + searchException.Message);
            prefsData.deviceName = string.Empty;
        }
    }

    /// <summary>
    /// Reads Android's Settings.Secure android_id through JNI, so this only works in an Android
    /// player.
    /// </summary>
    public static string getDeviceID()
    {
        string deviceID = "no encontrado";
        AndroidJavaClass up = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = up.GetStatic<AndroidJavaObject>("currentActivity");
        AndroidJavaObject contentResolver = currentActivity.Call<AndroidJavaObject>("getContentResolver");
        AndroidJavaClass secure = new AndroidJavaClass("android.provider.Settings$Secure");
        deviceID = secure.CallStatic<string>("getString", contentResolver, "android_id");
        return deviceID;
    }


    /// <summary>
    /// Tries string, then int, then float, using sentinel defaults to tell a missing key apart. For
    /// example, int 5 gives "5". A key absent under all three types gives "". A stored int equal to
    /// int.MinValue looks absent at the int step.
    /// </summary>
    public string GetKeyToSavePreferences(string key)
    {
        string result = GetStringUnity(key, "wrong_key");
        if (result == "wrong_key")
        {
            int keywrongValue = int.MinValue;
            int keyReturnWrongValue = GetIntUnity(key, keywrongValue);
            if (keyReturnWrongValue == keywrongValue)
            {
                float keyWrongValueFloat = float.MinValue;
                float keyReturnValueFloat = GetFloatUnity(key, keyWrongValueFloat);
                if (keyReturnValueFloat == keyWrongValueFloat)
                    result = string.Empty;
                else
                    result = keyReturnValueFloat + string.Empty;
            }
            else
            {
                result = keyReturnWrongValue + string.Empty;
            }
        }
        return result;
    }

    /// <summary>
    /// Float is tried first, so integer text such as "5" is stored as float 5.
    /// GetKeyToSavePreferences then finds it at the float step and returns "5".
    /// </summary>
    public void SaveKeyToSavePreferences(string key, string value)
    {
        float valueFloat;
        if (float.TryParse(value, out valueFloat))
        {
            SetFloatUnity(key, valueFloat);
        }
        else
        {
            int valueInt;
            if (int.TryParse(value, out valueInt))
            {
                SetIntUnity(key, valueInt);
            }
            else
            {
                SetStringUnity(key, value);
            }
        }
    }
    #endregion
    
    #region "Unity"
    private void Awake()
    {
        // Added in Awake so that cloudController exists before Start calls Init.
        cloudController = gameObject.AddComponent<CloudPrefsAndroidController>();        
    }
    #endregion

    #region Manejo de mensajes
    public void LaunchEventCloudInitialized()
    {
        
    }

    /// <summary>
    /// Broadcasts to OnStopSave listeners, such as PhotoChronometer, which pass the flag to their
    /// chronometers.
    /// </summary>
    public void LaunchEventStopSave(bool mustStopSave)
    {
        if (OnStopSave != null)
        {
            OnStopSave(mustStopSave);
        }
    }
    #endregion
}
