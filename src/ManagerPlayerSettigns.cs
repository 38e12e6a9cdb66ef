/*
 * Keeps player settings in ManagerPlayerPrefs under keys that start with the bundle identifier.
 * Enum settings are stored by member name and turned back into enums with Enum.Parse, which throws
 * if a stored string is not a valid member name. Cycling the font and changing notifications raise
 * events. Setting the language also updates Localization. Start turns off screen sleep and applies
 * the saved language.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public class ManagerPlayerSettigns : Singleton<ManagerPlayerSettigns>
{
    /// <summary>
    /// These keys are rebuilt from Application.bundleIdentifier on every access.
    /// </summary>
    private string QUALITY { get { return Application.bundleIdentifier + "_Quality"; } }
    private string UNITS { get { return Application.bundleIdentifier + "_Units"; } }
    private string KEY_CAR_CAMERA { get { return Application.bundleIdentifier + "_CAR_CAMERA"; } }
  	private string KEY_LANGUAGE { get { return Application.bundleIdentifier + "_Language"; } }
    private string KEY_ENABLED_NOTIFICATIONS { get { return Application.bundleIdentifier + "_EnabledNotifications"; } }
  	private string KEY_AUDIO { get { return Application.bundleIdentifier + "_Audio"; } }
  	private string DRIVE_CONTROL { get { return Application.bundleIdentifier + "_DRIVE_CONTROL"; } }
    private string CALIBRATE_ACCELEROMETER { get { return Application.bundleIdentifier + "_CALIBRATE_ACCELEROMETER"; } }

    [HeaderAttribute("Debug - Numero Coches Trafico")] public int numeroCochesTrafico = 6;

    public void SetAudioGroupVol(AudioGroup audioGroup, float volNormalized)
    {
		// Each audio group gets its own entry, keyed by KEY_AUDIO followed by the group's string
		// form. GetAudioGroupVol builds the same key from audioGroup.audioGroup and falls back to
		// initialVol when nothing is stored.
		Singleton<ManagerPlayerPrefs>.instance.SetFloat(KEY_AUDIO + audioGroup, volNormalized);
    }
    public float GetAudioGroupVol(AudioGroupController audioGroup)
    {
		return Singleton<ManagerPlayerPrefs>.instance.GetFloat(KEY_AUDIO + audioGroup.audioGroup, audioGroup.initialVol);
    }

  // ****************************************    FONT    ***************************
  public delegate void ChangeFontCallBack();
  public Font[] allFonts;
  public Font selectedFont;
  private int aux;

  public void ChangeFont() 
  {
    // The font is read before aux advances, so with three fonts repeated calls pick 0, 1, 2, 0.
    // allFonts must not be empty, or this index throws.
    selectedFont = allFonts[aux];
    aux++;
    if(aux >= allFonts.Length)
    {
      aux = 0;
    }
    LaunchChangeFontEvent();
    // This runs after the listeners have switched fonts, so the previous font can be freed if
    // nothing still uses it.
    Resources.UnloadUnusedAssets();
  }

  public event ChangeFontCallBack ChangeFontEvent;
  private void LaunchChangeFontEvent()
  {
    if(ChangeFontEvent != null)
      ChangeFontEvent();
  }

  // ***********************   Quality    ****************
	public Quality quality
	{
		get
		{
			string strValue = Singleton<ManagerPlayerPrefs>.instance.GetString(QUALITY, Quality.HIGH.ToString());
			return (Quality)System.Enum.Parse(typeof(Quality), strValue);
		}
		set
		{
			Singleton<ManagerPlayerPrefs>.instance.SetString(QUALITY, value.ToString());
		}
	}

	// *********************    Units     ********************
	public Units units
	{
		get
		{
			string strValue = Singleton<ManagerPlayerPrefs>.instance.GetString(UNITS, Units.KMH.ToString());
			return (Units)System.Enum.Parse(typeof(Units), strValue);
		}
		set
		{
			Singleton<ManagerPlayerPrefs>.instance.SetString(UNITS, value.ToString());
		}
	}

	// ***********************   CAMERA TYPE    ****************
	public CarCamera carCamera
	{
		get
		{
			string strValue = Singleton<ManagerPlayerPrefs>.instance.GetString(KEY_CAR_CAMERA, CarCamera.BACK_CAMERA.ToString());
			// A stored empty string falls back to BACK_CAMERA instead of reaching Enum.Parse.
			if(strValue != null && strValue.Length > 0)
			{
				return (CarCamera)System.Enum.Parse(typeof(CarCamera), strValue);
			}
			return CarCamera.BACK_CAMERA;
		}
		set
		{
			Singleton<ManagerPlayerPrefs>.instance.SetString(KEY_CAR_CAMERA, value.ToString());
		}
	}
  
  	// ***********************   LANGUAGE    ****************
	public Languages language
	{
		get
		{
			// When nothing is stored, the default comes from GetCodeFromSystemLanguage, so "ES"
			// and "EN" must be member names of Languages.
			string strValue = Singleton<ManagerPlayerPrefs>.instance.GetString(KEY_LANGUAGE, GetCodeFromSystemLanguage());
      		return (Languages)System.Enum.Parse(typeof(Languages), strValue);
		}
		set
		{
			Singleton<ManagerPlayerPrefs>.instance.SetString(KEY_LANGUAGE, value.ToString());
			// This reads back through the getter, so Localization receives the name that was just
			// stored.
			Localization.language = language.ToString();
		}
	}
  
  public void NextLanguage()
  {
    int totalLanguages = System.Enum.GetValues(typeof(Languages)).Length;
    int currentIndex = (int)language;
    currentIndex++;
    // The cast assumes Languages values run 0..N-1. For example, with two members, index 1 becomes
    // 2, which is greater than 1, so it wraps to 0.
    language = (Languages)(currentIndex > totalLanguages -1 ? 0 : currentIndex);
  }

  	// ***********************   NOTIFICATIONS    ****************
    public static event ChangeNotificationsCallBack OnChangeNotifications;
	public bool enabledNotifications
	{
		get
		{
		    int enableInt = 1;
            // The value is stored as "1" or "0". A missing or unparseable value counts as enabled,
            // and any other integer counts as disabled.
            if (!System.Int32.TryParse(Singleton<ManagerPlayerPrefs>.instance.GetString(KEY_ENABLED_NOTIFICATIONS, "1"), out enableInt))
            {
                enableInt = 1;
            }
            
            return enableInt == 1 ? true : false;
		}
		set
		{
			int intEnable = value == true ? 1 : 0;
			Singleton<ManagerPlayerPrefs>.instance.SetString(KEY_ENABLED_NOTIFICATIONS, intEnable + string.Empty);
			if (OnChangeNotifications != null)
				OnChangeNotifications(enabledNotifications);
		}
	}

  // ***********************   DRIVE CONTROL    ****************
	public DriveControl driveControl
	{
		get
		{
			string strValue = Singleton<ManagerPlayerPrefs>.instance.GetString(DRIVE_CONTROL, DriveControl.ARROWS.ToString());
			return (DriveControl)System.Enum.Parse(typeof(DriveControl), strValue);
		}
		set
		{
			Singleton<ManagerPlayerPrefs>.instance.SetString(DRIVE_CONTROL, value.ToString());
		}
	}
  
  // ***********************   CALIBRATE ACCELEROMETER    ****************
	public float calibrate
	{
		get
		{
			// Until a value is saved, the default is the live accelerometer x reading, so the
			// getter can return a different value on each call.
			return Singleton<ManagerPlayerPrefs>.instance.GetFloat(CALIBRATE_ACCELEROMETER, Input.acceleration.x);
		}
		set
		{
			Singleton<ManagerPlayerPrefs>.instance.SetFloat(CALIBRATE_ACCELEROMETER, value);
		}
	}

	// ************************  LANGUAGES    *******************************************
	public string GetCodeFromSystemLanguage()
	{
		SystemLanguage sl = Application.systemLanguage;
    string strLanguage = string.Empty;
		// Only Spanish maps to "ES"; every other system language, English included, gives "EN".
		switch (sl)
		{
		case SystemLanguage.Spanish: strLanguage = "ES";break;
		case SystemLanguage.English: strLanguage = "EN";break;

		default:
        	strLanguage = "EN"; break;
		}
      return strLanguage;
	}
  
	private void Start()
	{
		// Sets the screen to stay on for as long as the app runs.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
    	Localization.language = language.ToString();
	}
}
