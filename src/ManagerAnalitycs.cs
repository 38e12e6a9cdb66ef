/*
 * Keeps two analytics back ends in step: each public event method forwards the same data to a
 * GameAnalitycsController and an AmplitudeAnalitycsController through the IAnalitycsEvents
 * interface, with enums turned into their names. Session counters and play-time totals live in a
 * _ManagerAnalitycs object that is saved to player prefs as JSON and loaded again at startup. Init
 * must run before any event is sent, because it creates the controllers, loads the saved counters
 * and reports the app start. Awake calls Init only once the COPPA prompt has been shown. A
 * ManagerTime new-day callback resets the daily session counter and updates the consecutive-days
 * streak.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using System;
using UnityEngine;

public class ManagerAnalitycs : Singleton<ManagerAnalitycs>
{
    #region consts
    /// <summary>
    /// Public event-name strings; some constant names differ from their values, for example
    /// EVENT_VEHICLE_UNLOCKED holds "vehicle_purchased", so match events by the string value rather
    /// than by the constant name.
    /// </summary>
    public const string EVENT_START_APP = "start_app";
    public const string EVENT_CLOSE_APP = "close_app";
    public const string EVENT_IAP_PURCHASE = "IAP_purchase";
    public const string EVENT_INCENTIVED_VIDEO_PLAYED = "incentivized_video_played";
    public const string EVENT_IAP_STORE_ACCESS = "iap_store_access";

    public const string EVENT_START_GAME = "start_game";
    public const string EVENT_VEHICLE_UNLOCKED = "vehicle_purchased";
    public const string EVENT_VEHICLE_UPGRADE = "upgrade_purchased";
    public const string EVENT_GACHA_OBTAINED = "gacha_obtained";
    public const string EVENT_CHALLENGE_START = "challenge_start";
    public const string EVENT_CHALLENGE_END = "challenge_ends";
    public const string EVENT_CHALLENGUE_CLAIM = "claim_challenge_reward";
    public const string EVENT_BACK_TO_GARAGE = "back_to_garage";
    public const string EVENT_MISSIONS = "missions";
    public const string EVENT_BADGES = "badges";
    public const string EVENT_BLUEPRINTS = "blueprints";
    public const string EVENT_CLAIM_BADGES = "claim_badges";
    public const string EVENT_VANITY_UNLOCKED = "vanity_purchase";
    public const string EVENT_CLAIM_ROULETTE = "claim_roulette";
    public const string EVENT_CLAIM_MISSION = "claim_mission";
    public const string EVENT_CAR_REPAIRED = "car_repaired";
    public const string EVENT_PHOTO_TAKEN = "photo_taken";
    public const string EVENT_HEYZAP_JSON = "heyzap_json";
    public const string EVENT_BANNER_BIGGER = "banner_godzilla";
    public const string EVENT_INCOMPLETE_AD_REWARDED = "incomplete_ad_rewarded";
    public const string EVENT_DAILY_REWARD = "daily_reward_claim";
    public const string EVENT_JSON_REMOTE_CONFIG_FAILED = "remote_config_failed";

    #endregion
    #region Vars
    /// <summary>
    /// Created in Init only when mustShow is true; every event method below dereferences both
    /// controllers, so they stay null until Init has run.
    /// </summary>
    private IAnalitycsEvents controllerGameAnalitycs;
    private IAnalitycsEvents controllerAmplitude;

    /// <summary>
    /// Value of Time.realtimeSinceStartup at the last UpdateTimes call, so each call adds only the
    /// time that has passed since the one before it.
    /// </summary>
    private float realTimeYetAdded = 0;
    /// <summary>
    /// Persisted counters (session numbers, streak, session and total play time, last day played),
    /// written by Save and refilled by Load.
    /// </summary>
    public _ManagerAnalitycs managerData = new _ManagerAnalitycs();
    /// <summary>
    /// Prefs key built from the bundle identifier, so each app build keeps its own saved analytics
    /// data.
    /// </summary>
    private string KEY_PLAYERPREFS { get { return Application.bundleIdentifier + "_" + "GameAnalitycsController_"; } }

    private string AmplitudeKey = "YOUR_AMPLITUDE_API_KEY";

    #endregion

    /// <summary>
    /// Master switch: when false, Init creates no controllers and every event method returns before
    /// touching them.
    /// </summary>
    public bool mustShow = true;

    private void Awake()
    {
        // If the COPPA flag is not yet set, nothing is initialised here and Init has to be called
        // from elsewhere once the prompt has been answered.
        if (ObscuredPrefs.GetBool(ManagerPlayerPrefs.COPPA_ALREADY_SHOWED, false))
        {
            Init();
        }
    }

    public void Init()
    {
        // The new-day handler is attached even when mustShow is false, so the streak and daily
        // counters keep updating without any events being sent.
        ManagerTime.OnNewDay += OnNewDay;

        if (mustShow)
        {
            controllerGameAnalitycs = new GameAnalitycsController();
            controllerAmplitude = new AmplitudeAnalitycsController(AmplitudeKey);
           

            // Load must come before StartApp, because StartApp reports the session number and
            // streak that Load has just restored and incremented.
            Load();

            StartApp();
        }
    }

    private void OnDisable()
    {
        ManagerTime.OnNewDay -= OnNewDay;

        // The null check skips the exit event when Init never created the controllers, for example
        // when the COPPA prompt was never shown.
        if (mustShow && controllerGameAnalitycs != null) ExittApp();
    }

    #region Auxiliares 

    private string LocalTime()
    {
        // Hour of the local clock with no padding, for example 9:45 gives "9" and 21:10 gives
        // "21".
        return System.DateTime.Now.Hour + "";
    }

    private string WeekDay()
    {
        // Maps the local weekday to a Spanish day name sent as an event parameter.
        switch (DateTime.Now.DayOfWeek)
        {
            case DayOfWeek.Monday:
                return "lunes";
            case DayOfWeek.Tuesday:
                return "martes";
            case DayOfWeek.Wednesday:
                return "miercoles";
            case DayOfWeek.Thursday:
                return "jueves";
            case DayOfWeek.Friday:
                return "viernes";
            case DayOfWeek.Saturday:
                return "sabado";
            case DayOfWeek.Sunday:
                return "domingo";
        }

        // Reached only for a DayOfWeek value outside the seven defined members.
        return "NOT_FOUND_DAY";
    }

    #endregion Auxiliares 

    #region New Events
    /*
     *First Update / Session
     * */
    public void FirstUpdateSession(string timeStamp)
    {
        // Unlike the other event methods, this one checks the COPPA flag itself, so it does
        // nothing if it is called before consent has been recorded.
        if (ObscuredPrefs.GetBool(ManagerPlayerPrefs.COPPA_ALREADY_SHOWED, false))
        {
            if (!mustShow) return;
            controllerGameAnalitycs.FirstUpdateSession(timeStamp);
            controllerAmplitude.FirstUpdateSession(timeStamp);
        }
        

    }
    public void Atributtion(string attributtion)
    {
        if (!mustShow) return;
        controllerGameAnalitycs.Atributtion(attributtion);
        controllerAmplitude.Atributtion(attributtion);

    }
    public void GlobalSpend(float globalSpend)
    {
        if (!mustShow) return;
    }
    public void StartApp()
    {
        if (!mustShow) return;

        var localTime = LocalTime();
        var weekDay = WeekDay();
        // Adds the time since the last update to the session and gameplay totals before they are
        // reported; Save then calls UpdateTimes again, adding only the few moments in between.
        UpdateTimes();

        controllerGameAnalitycs.StartApp(localTime, weekDay, managerData.consecutiveDaysPlaying, managerData.sessionNumber, managerData.gameplayTime);
        controllerAmplitude.StartApp(localTime, weekDay, managerData.consecutiveDaysPlaying, managerData.sessionNumber, managerData.gameplayTime);

        Save();
    }
    public void ExittApp()
    {
        if (!mustShow) return;

        var localTime = LocalTime();
        var weekDay = WeekDay();
        UpdateTimes();

        // Reports the session time gathered since Load reset it to zero, which includes the delta
        // just added by UpdateTimes.
        controllerGameAnalitycs.ExittApp(managerData.sessionTime, localTime, weekDay);
        controllerAmplitude.ExittApp(managerData.sessionTime, localTime, weekDay);

        Save();
    }
    public void PurchaseMarket(string itemPurchasedId, Analitycs_IAP_TYPE iap, float price)
    {
        if (!mustShow) return;

        var localTime = LocalTime();
        var weekDay = WeekDay();

        // The IAP type enum is sent by name, and the local hour and weekday are attached as with
        // the app start event.
        controllerGameAnalitycs.PurchaseMarket(itemPurchasedId, iap.ToString(), price, localTime, weekDay);
        controllerAmplitude.PurchaseMarket(itemPurchasedId, iap.ToString(), price, localTime, weekDay);
        Save();
    }

    public void StartGame(int carId, int upgradeStep)
    {
        if (!mustShow) return;

        // The drive control setting is read from the ManagerPlayerSettigns singleton at send time
        // rather than passed in by the caller.
        controllerGameAnalitycs.StartGame(carId, upgradeStep, ManagerPlayerSettigns.instance.driveControl.ToString());
        controllerAmplitude.StartGame(carId, upgradeStep, ManagerPlayerSettigns.instance.driveControl.ToString());
        Save();
    }

    public void UnlockCar(int carId, int currencyPrice, int bpPrice, int discount)
    {
        if (!mustShow) return;

        controllerGameAnalitycs.UnlockCar(carId, currencyPrice, bpPrice, discount);
        controllerAmplitude.UnlockCar(carId, currencyPrice, bpPrice, discount);

        Save();
    }
    public void UpgradeCar(int carId, int upgradeStep, int currecyPrice, int bpPrice)
    {
        if (!mustShow) return;

        controllerGameAnalitycs.UpgradeCar(carId, upgradeStep, currecyPrice, bpPrice);
        controllerAmplitude.UpgradeCar(carId, upgradeStep, currecyPrice, bpPrice);

        Save();
    }
    public void UserGetGacha(Analitycs_GACHA_TYPE gachaType, string reward1, string reward2, string reward3, string reward4, string reward5)
    {
        if (!mustShow) return;

		controllerGameAnalitycs.UserGetGacha (gachaType.ToString(), reward1, reward2, reward3, reward4, reward5);
        controllerAmplitude.UserGetGacha(gachaType.ToString(), reward1, reward2, reward3, reward4, reward5);
        Save();
    }
    public void ChallengeStart(int carId, ChallengeType challengeMode, int challengeId, int requirement, Analitycs_REWARD_TYPE reward1Type, int reward1Id, int reward1Amount, Analitycs_REWARD_TYPE reward2Type, int reward2Id, int reward2Amount, Analitycs_REWARD_TYPE reward3Type, int reward3Id, int reward3Amount)
    {
        // Both controllers get the same converted arguments: enums by their names, and carId as
        // text, so carId 7 is sent as "7" and -1 as "NONE".
        if (!mustShow) return;

        //error al enviar NONE en de carId en vez de -1 sip2
        controllerGameAnalitycs.ChallengeStart(carId == -1 ? "NONE" : carId.ToString(), challengeMode.ToString(),
            challengeId, requirement, reward1Type.ToString(), reward1Id, reward1Amount, reward2Type.ToString(), reward2Id, reward2Amount, reward3Type.ToString(), reward3Id, reward3Amount);
        controllerAmplitude.ChallengeStart(carId == -1 ? "NONE" : carId.ToString(), challengeMode.ToString(),
            challengeId, requirement, reward1Type.ToString(), reward1Id, reward1Amount, reward2Type.ToString(), reward2Id, reward2Amount, reward3Type.ToString(), reward3Id, reward3Amount);
        Save();
    }
    public void ChallengeEnd(int carId, ChallengeType challengeMode, int challengeId, Analitycs_CHALLENGE_EXIT_STATUS result, bool is_first_time, float score, float scoreTarget)
    {
        if (!mustShow) return;

        // Uses the same carId conversion as ChallengeStart, so start and end events for a car-less
        // challenge both carry "NONE".
        controllerGameAnalitycs.ChallengeEnd(carId == -1 ? "NONE" : carId.ToString(), challengeMode.ToString(), challengeId, result.ToString(), is_first_time, score, scoreTarget);
        controllerAmplitude.ChallengeEnd(carId == -1 ? "NONE" : carId.ToString(), challengeMode.ToString(), challengeId, result.ToString(), is_first_time, score, scoreTarget);

        Save();
    }
    public void ChallengeClaimReward(string reeward_id, int reward_value, string rerroll_reward_id, int rerroll_reward_value, string reward_1, int reward_1_value, string reward_2, int reward_2_value, string reward_3, int reward_3_value)
    {
        if (!mustShow) return;

        controllerGameAnalitycs.ChallengeClaimReward(reeward_id, reward_value, rerroll_reward_id, rerroll_reward_value, reward_1, reward_1_value, reward_2, reward_2_value, reward_3, reward_3_value);
        controllerAmplitude.ChallengeClaimReward(reeward_id, reward_value, rerroll_reward_id, rerroll_reward_value, reward_1, reward_1_value, reward_2, reward_2_value, reward_3, reward_3_value);
        Save();
    }

    public void BackToGarage()
    {
        if (!mustShow) return;

        controllerGameAnalitycs.BackToGarage();
        controllerAmplitude.BackToGarage();

        Save();
    }
    public void MissionTimeOut(int missionId, MissionType missionType, float missionTarget, int slot, Analitycs_MISSION_TYPE result, float missionReward, bool rewardX2)
    {
        if (!mustShow) return;

        // The result enum and mission type are sent by name next to the raw target, slot and
        // reward numbers.
        controllerGameAnalitycs.MissionTimeOut(missionId, missionType.ToString(), missionTarget, slot, result.ToString(), missionReward, rewardX2);
        controllerAmplitude.MissionTimeOut(missionId, missionType.ToString(), missionTarget, slot, result.ToString(), missionReward, rewardX2);
        Save();
    }
    public void MissionClaim(int missionId, MissionType missionType, float missionTarget, int slot, float missionReward, bool rewardX2)
    {
        if (!mustShow) return;

        controllerGameAnalitycs.MissionClaim(missionId, missionType.ToString(), missionTarget, slot, missionReward, rewardX2);
        controllerAmplitude.MissionClaim(missionId, missionType.ToString(), missionTarget, slot, missionReward, rewardX2);
        Save();
    }
    public void BulleyePicked(int badgeId, int carId, int upgradeLevel, BulleyesRewardType badgeType)
    {

    }

    public void BluePrintPicked(int badgeId, int carId, int upgradeLevel, string blueprint)
    {

        if (!mustShow) return;

        controllerGameAnalitycs.BluePrintPicked(badgeId, carId, upgradeLevel, blueprint);
        controllerAmplitude.BluePrintPicked(badgeId, carId, upgradeLevel, blueprint);

        Save();
    }
    public void BadgesClaim(int carId, int upgradeLevel, bool isX2, float fillPerc, double reward)
    {
        if (!mustShow) return;

        // fillPerc and the double reward are passed through unchanged to both controllers.
        controllerGameAnalitycs.BadgesClaim(carId, upgradeLevel, isX2, fillPerc, reward);
        controllerAmplitude.BadgesClaim(carId, upgradeLevel, isX2, fillPerc, reward);
        Save();
    }

    public void IncentivedVideoPlayed(Analitycs_INCENTIVE_VIDEO_TYPE type, float currencyEarned)
    {
        if (!mustShow) return;

        var localTime = LocalTime();
        var weekDay = WeekDay();

        // Same hour and weekday parameters as StartApp, so video events can be grouped by time of
        // day.
        controllerGameAnalitycs.IncentivedVideoPlayed(type.ToString(), localTime, weekDay, currencyEarned);
        controllerAmplitude.IncentivedVideoPlayed(type.ToString(), localTime, weekDay, currencyEarned);

        Save();
    }

    public void IAPStoreAccess(Analitycs_ACCESS_ATRIBUTION_TYPE type)
    {
        if (!mustShow) return;

        controllerGameAnalitycs.IAPStoreAccess(type.ToString());
        controllerAmplitude.IAPStoreAccess(type.ToString());

        Save();
    }
    public void VanityPurchase(int carId, int upgradeLevel, int /*ANALITCS VANITY id*/ vanityTypeIndex, string vanityType, float vanityPrice, string vanityId)
    {
        if (!mustShow) return;
        controllerGameAnalitycs.VanityPurchase(carId, upgradeLevel, vanityTypeIndex, vanityType, vanityPrice, vanityId);
        controllerAmplitude.VanityPurchase(carId, upgradeLevel, vanityTypeIndex, vanityType, vanityPrice, vanityId);
        Save();
    }
    public void RouletteClaim(float reward, Analitycs_ROULETTE_TYPE rouletteType)
    {
        if (!mustShow) return;
        controllerGameAnalitycs.RouletteClaim(reward, rouletteType.ToString());
        controllerAmplitude.RouletteClaim(reward, rouletteType.ToString());

        Save();
    }

    /// <summary>
    /// Sent only to the GameAnalitycs controller; the Amplitude controller does not receive this
    /// event.
    /// </summary>
    public void CarRepaired(string gasStationId)
    {
        if (!mustShow) return;

        controllerGameAnalitycs.CarRepaired(gasStationId);
        Save();
    }

    public void PhotoTaken(string sharedOrSaved, string scene, int carID)
    {
        if (!mustShow) return;

        // Sent only to the GameAnalitycs controller, like CarRepaired and LoadHeyzapJson.
        controllerGameAnalitycs.PhotoTaken(sharedOrSaved, scene, carID);
        Save();
    }

    public void ForcedToLow(bool forced)
    {

    }

    public void LoadHeyzapJson(string msg)
    {
        if (!mustShow) return;

        controllerGameAnalitycs.LoadHeyzapJson(msg);
        Save();
    }

    public void DetectedRam(bool ram)
    {
       
    }

    public void BannerTooHigh(float height)
    {
        if (!mustShow)return;

        controllerGameAnalitycs.BannerTooHigh(height);
        controllerAmplitude.BannerTooHigh(height);
        Save();
    }

    public void IncompleteAdRewarded()
    {
        if (!mustShow) return;

        controllerGameAnalitycs.IncompleteAdRewarded();
        controllerAmplitude.IncompleteAdRewarded();
        Save();
    }

    public void LogRevenue(Analitycs_PURCHASE_ATTRIBUTION_TYPE purchaseAttribution, string productId, double amount, string receipt, string receiptSignature, string payload)
    {
        if (!mustShow) return;

        // The argument order differs from this method's own parameters: productId and amount come
        // first, and the attribution name moves to third place.
        controllerGameAnalitycs.LogRevenue(productId,amount,purchaseAttribution.ToString(),receipt,receiptSignature,payload);
        controllerAmplitude.LogRevenue(productId, amount, purchaseAttribution.ToString(), receipt, receiptSignature, payload);
        Save();
    }

    public void DailyReward(int day)
    {
        if (!mustShow) return;

        controllerGameAnalitycs.DailyReward(day);
        controllerAmplitude.DailyReward(day);
        Save();
    }

    public void NotifyRemoteConfigFailed()
    {
        if (!mustShow) return;

        controllerGameAnalitycs.NotifyRemoteConfigFailed();
        controllerAmplitude.NotifyRemoteConfigFailed();
        Save();
    }

    public void TutorialStep01()
    {
        // The tutorial step events do not call Save, so they neither update nor persist the stored
        // times.
        if (!mustShow) return;
        controllerGameAnalitycs.TutorialStep01();
        controllerAmplitude.TutorialStep01();
    }
    public void TutorialStep02()
    {
        if (!mustShow) return;
        controllerGameAnalitycs.TutorialStep02();
        controllerAmplitude.TutorialStep02();
    }
    public void TutorialStep03()
    {
        if (!mustShow) return;
        controllerGameAnalitycs.TutorialStep03();
        controllerAmplitude.TutorialStep03();
    }
    public void TutorialStep04()
    {
        if (!mustShow) return;
        controllerGameAnalitycs.TutorialStep04();
        controllerAmplitude.TutorialStep04();
    }
    public void TutorialStep05()
    {
        if (!mustShow) return;
        controllerGameAnalitycs.TutorialStep05();
        controllerAmplitude.TutorialStep05();
    }
    public void TutorialStep06()
    {
        if (!mustShow) return;
        controllerGameAnalitycs.TutorialStep06();
        controllerAmplitude.TutorialStep06();
    }

    public void TutorialStep07()
    {
        if (!mustShow) return;
        controllerGameAnalitycs.TutorialStep07();
        controllerAmplitude.TutorialStep07();
    }
    public void TutorialStep08()
    {
        if (!mustShow) return;
        controllerGameAnalitycs.TutorialStep08();
        controllerAmplitude.TutorialStep08();
    }

    public void TutorialStep09()
    {
        if (!mustShow) return;
        controllerGameAnalitycs.TutorialStep09();
        controllerAmplitude.TutorialStep09();
    }
    public void TutorialStep10()
    {
        if (!mustShow) return;
        controllerGameAnalitycs.TutorialStep10();
        controllerAmplitude.TutorialStep10();
    }
    #endregion New Events

    #region Save & Load
    private void Save()
    {
        UpdateTimes();

        // The whole managerData object is serialised each time, so every save overwrites the
        // earlier JSON under the same key.
        string data = JsonUtility.ToJson(managerData);

        Singleton<ManagerPlayerPrefs>.instance.SetString(KEY_PLAYERPREFS, data);
    }

    private void Load()
    {
        // An empty default means there is no saved data, as on a first run.
        string data = Singleton<ManagerPlayerPrefs>.instance.GetString(KEY_PLAYERPREFS, string.Empty);

        // A stored "{}" is treated like no data, so the defaults are loaded instead of an empty
        // object.
        if (data != string.Empty
            && data != "{}")
        {
            try
            {
                // Fills the existing object in place; fields missing from the JSON keep the values
                // they already had.
                JsonUtility.FromJsonOverwrite(data, managerData);
                // Every successful load counts as a new session: the total and daily counters each
                // go up by one, and session time starts again from zero.
                managerData.sessionNumber++;
                managerData.dailySessionNumber++;
                managerData.sessionTime = 0;
            }
            catch (ArgumentException ex)
            {
                // Only an ArgumentException from parsing is caught here; after the warning the
                // counters fall back to defaults.
                Logger.LogWarning(this.GetType().Name, "Elemento mal parseado en Load: " + ex.Message);
                LoadDefault();
            }
        }
        else
        {
            LoadDefault();
        }
    }

    private void LoadDefault()
    {
        // Replaces the object instead of clearing it, so any outside code still holding the old
        // managerData reference keeps the stale instance.
        managerData = new _ManagerAnalitycs();

        managerData.LoadDefault();
    }

    private void OnNewDay()
    {
        DateTime lastDayPlayed;
        try
        {
            // lastDayPlayed is stored with DateTime.ToString, so it is read back with
            // DateTime.Parse; if the text cannot be parsed, the last time known to ManagerTime is
            // used instead.
            lastDayPlayed = DateTime.Parse(managerData.lastDayPlayed);
        }
        catch (FormatException)
        {
            lastDayPlayed = Singleton<ManagerTime>.instance.lastDateTime;
        }
        var nowTime = DateTime.UtcNow;

        // The daily session count starts again from zero for the new day.
        managerData.dailySessionNumber = 0;
        managerData.lastDayPlayed = nowTime.ToString();

        // Compares calendar dates only, so playing on day D and then on day D+1 gives exactly 1
        // and extends the streak, while a gap of 2 or more days resets it to 0.
        if ((nowTime.Date - lastDayPlayed.Date).TotalDays == 1)
        {
            managerData.consecutiveDaysPlaying++;
        }
        else
        {
            managerData.consecutiveDaysPlaying = 0;
        }

        Save();
    }

    private void UpdateTimes()
    {
        var nowTime = DateTime.UtcNow;
        // For example, if realtimeSinceStartup is 120 seconds and the last recorded value was 90,
        // then 30 seconds are added to both sessionTime and gameplayTime, and 120 becomes the new
        // mark.
        float deltaTime = Time.realtimeSinceStartup - realTimeYetAdded;
        realTimeYetAdded = Time.realtimeSinceStartup;
        managerData.sessionTime += deltaTime;
        managerData.gameplayTime += deltaTime;
        // Sets the first-played value only when none is stored yet, so OnNewDay always has a date
        // to compare against.
        if (string.IsNullOrEmpty(managerData.lastDayPlayed)) managerData.lastDayPlayed = nowTime.ToString();
    }
    #endregion

    /// <summary>
    /// Converts a currency to its reward-type label; hard currency, tickets and NOT_FOUND map
    /// directly, and every other currency value is reported as BLUE_PRINTS.
    /// </summary>
    public static Analitycs_REWARD_TYPE typeByCurrency(CurrencyType currency)
    {
        switch (currency)
        {
            case CurrencyType.HARD_CURRENCY:
                return Analitycs_REWARD_TYPE.HARD_CURRENCY;    
            case CurrencyType.TICKET_CURRENCY:
                return Analitycs_REWARD_TYPE.TICKETS;
            case CurrencyType.NOT_FOUND:
                return Analitycs_REWARD_TYPE.NOT_FOUND;
            default:
                return Analitycs_REWARD_TYPE.BLUE_PRINTS;
        }
    }
}
