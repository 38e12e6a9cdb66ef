/*
 * Decides when to show a rate-the-app panel. Two milestones, a car going past level 1 and a car
 * unlock, each show the panel once, and their flags are saved as JSON in _ManagerRateUs under a
 * key built from the bundle identifier. Once both are reached, LoadRatePopUp shows the panel again
 * when the chronometer reports it is available, up to the allowed count, and RemindMeLater counts
 * each dismissal and restarts the timer. Rate sets isRate, which blocks all later prompts. Load
 * rebuilds the chronometer and the data, both on Start and on the AutoLoad signal.
 */
using UnityEngine;
using System.Collections;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// JsonUtility serializes this plain class; its public fields are what get written and read back.
/// </summary>
[System.Serializable]
public class _ManagerRateUs
{
  public bool firstUpgrade;
  public bool secondCardPurchased;
  public int timesShowed;
  public bool isRate;
  
  public _ManagerRateUs()
  {
    firstUpgrade = false;
    secondCardPurchased = false;
    timesShowed = 0;
    isRate = false;
  }

}

public class ManagerRateUs : Singleton<ManagerRateUs>, ITimeable
{
  const string ANDROID_PREFIX = "market://details?id=";
  const string IOS_PREFIX =  "itms-apps://itunes.apple.com/us/app/id";
  const string IOS_ID = "YOUR_IOS_APP_ID";
  private string KEY_PLAYER_PREFS { get { return Application.bundleIdentifier + "_ManagerRateUs"; } }
  public GameObject prefab;
  public ChronometerItemsController chronoController;
  public _ManagerRateUs dataManager = new _ManagerRateUs();
  
  /// <summary>
  /// The limit is compared with &lt;=, so the popup can still show while timesShowed equals 10.
  /// </summary>
  public int MAX_TIMES_TO_SHOW = 10;

  void OnEnable()
  {
    AutoLoad.OnAutoLoadSignal += Load;
    ManagerPlayerPrefs.OnStopSave += OnStopSave;
    CarProgressController.OnCarProgressLevelUp += OnCarProgressLevelUp;
    CarInfo.OnCarInfoUnlocked += OnCarInfoUnlocked;
  }
  
  void OnDisable()
  {
    AutoLoad.OnAutoLoadSignal -= Load;
    ManagerPlayerPrefs.OnStopSave -= OnStopSave;
    CarProgressController.OnCarProgressLevelUp -= OnCarProgressLevelUp;
    CarInfo.OnCarInfoUnlocked -= OnCarInfoUnlocked;
  }
  
  void Start()
  {
      Load();
  }
  
  public void RemindMeLater()
  {
    // Dismissals are counted only after both milestones. With the limit at 10, the eleventh
    // dismissal stops reloading the timer, but the data is saved in every case.
    if(dataManager.firstUpgrade && dataManager.secondCardPurchased)
    {
      dataManager.timesShowed ++;
      if(dataManager.timesShowed <= MAX_TIMES_TO_SHOW)
      {
        chronoController.Reload();
      }
    }
    
    Save();
  }
  
  private void OnCarProgressLevelUp(CarInfo carInfo)
  {
    // This fires the first time any car's level goes above 1, and never again once the flag is
    // saved.
    if(!dataManager.firstUpgrade && carInfo.carProgress.level > 1 && !dataManager.isRate)
    {
      dataManager.firstUpgrade = true;
      LaunchRateUsPanel();
      Save();
    }
  }
    
  private void OnCarInfoUnlocked()
  {
    if(!dataManager.secondCardPurchased && !dataManager.isRate)
    {
      // The milestone flags are set and saved even when the remote switch keeps the panel from
      // appearing, so a disabled switch still uses up these one-time prompts.
      dataManager.secondCardPurchased = true;
      LaunchRateUsPanel();
      Save();
    }
  }
  
  public void LoadRatePopUp()
  {
    if(dataManager.firstUpgrade && dataManager.secondCardPurchased
       && chronoController.data.isAvailable && dataManager.timesShowed <= MAX_TIMES_TO_SHOW
       && !dataManager.isRate)
    {
      LaunchRateUsPanel();
    }
  }
  
  public void Rate()
  {
    Application.OpenURL(Singleton<RemoteConfiguration>.instance.rateUsLink);
    // isRate is set as soon as the link is opened, whether or not the player actually leaves a
    // rating.
    dataManager.isRate = true;
    Save();
  }

  void LaunchRateUsPanel()
  {
    if (Singleton<RemoteConfiguration>.instance.rateUsEnable)
    {
        StartCoroutine(LaunchRateUsPanelCoroutine());
    }
  }
  
  IEnumerator LaunchRateUsPanelCoroutine()
  {
    // The root is checked after the 1.5-second wait, because it can change or be cleared in the
    // meantime.
    yield return new WaitForSeconds(1.5f);
    if(UIRootController.currentUIRoot != null)
    {
      NGUITools.AddChild(UIRootController.currentUIRoot, prefab);
    }
  }
  
  public void AddTime(double timeAmount)
  {
    chronoController.AddTime(timeAmount);
  }
  
  void Save()
  {
    Singleton<ManagerPlayerPrefs>.instance.SetString(KEY_PLAYER_PREFS, JsonUtility.ToJson(dataManager));
  }

  void OnStopSave(bool mustStopToSave)
  {
      chronoController.StopSave(mustStopToSave);
  }

  void Load()
  {
    // Each Load replaces the chronometer with a new instance under its own "_CHRONO" key.
    chronoController = new ChronometerItemsController(KEY_PLAYER_PREFS + "_CHRONO", 10800, 0f);
    chronoController.Load(true);
    string playerPrefsValue = Singleton<ManagerPlayerPrefs>.instance.GetString(KEY_PLAYER_PREFS, string.Empty);
    // An empty string or "{}" counts as no saved data. The try is the only statement of this if,
    // and the else belongs to the if.
    if (playerPrefsValue != string.Empty && playerPrefsValue != "{}")
      try {
        // The JSON is written over the existing object, so fields missing from the JSON keep their
        // current values.
        JsonUtility.FromJsonOverwrite(playerPrefsValue, dataManager);
      } catch (System.ArgumentException e) {
        Logger.LogWarning("ManagerRateUs", "Elemento mal parseado en Load: " + e.Message);
        dataManager = new _ManagerRateUs();
      } else
        dataManager = new _ManagerRateUs();
  }
}
