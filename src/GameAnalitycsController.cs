/*
 * Sends the same analytics calls to the GameAnalytics SDK. Most become design events whose id is
 * the event name followed by each argument, joined with colons, and most send a value of 1. User
 * data becomes custom dimensions: the first-update timestamp is set once and guarded by a saved
 * key, attribution is set on every call, and global spend is turned into a bucket label. The class
 * keeps no fields; the only state it relies on is the timestamp it saves through
 * ManagerPlayerPrefs.
 */
using UnityEngine;
using GameAnalyticsSDK;

public class GameAnalitycsController : IAnalitycsEvents
{
    private string KEY_PLAYERPREFS
    {
        // Prefixes the key with the bundle identifier so the saved value is scoped to this app and
        // this class. FirstUpdateSession appends _FirstUpdateSession, which leaves a double
        // underscore before that suffix.
        get { return Application.bundleIdentifier + "_GameAnalitycsController_"; }
    }

    #region ANALITYCS IMPLEMENTATION
    public void FirstUpdateSession(string timeStamp)
    {
        // Reads the value with an empty default, so a missing key and a saved empty string are
        // treated the same way.
        string timeStampSaved = Singleton<ManagerPlayerPrefs>.instance.GetString(KEY_PLAYERPREFS + "_FirstUpdateSession", string.Empty);
        // Si no se ha actualizado nunca el update se guarda en el primer update
        if (timeStampSaved == string.Empty || timeStampSaved.Length == 0)
        {
            // The dimension is set only while nothing has been saved yet, and the timestamp is
            // saved right after. On later calls both steps are skipped, so this method does not
            // set dimension 01 again.
            GameAnalytics.SetCustomDimension01(timeStamp + string.Empty);
            Singleton<ManagerPlayerPrefs>.instance.SetString(KEY_PLAYERPREFS + "_FirstUpdateSession", timeStamp);
        }
    }

    public void Atributtion(string attributtion)
    {
        // Unlike FirstUpdateSession, attribution is set on every call, with no saved guard.
        GameAnalytics.SetCustomDimension02(attributtion);
    }

    public void GlobalSpend(float globalSpend)
    {
        int neto;
        int endInt;

        // Buckets spend in steps of 5 below 50 and in steps of 10 from 50 up. The int cast
        // truncates toward zero. For example, 37.4/5 = 7.48 becomes 7, giving [35,40]; 123/10 =
        // 12.3 becomes 12, giving [120,130]; exactly 50 takes the second branch and gives [50,60].
        if (globalSpend < 50)
        {
            neto = (int)(globalSpend / 5f) * 5;
            endInt = (neto + 5);
        }
        else
        {
            neto = (int)(globalSpend / 10f) * 10;
            endInt = (neto + 10);
        }

        // The label is built by string concatenation, so it reads like [35,40], with no spaces.
        GameAnalytics.SetCustomDimension03("[" + neto + "," + endInt + "]");
    }

    // Evento cuando se lanza el juego
    public void StartApp(string local_time
        , string week_day
        , int consecutive_days
        , int total_sessions
        , float total_time_in_app)
    {
        // Numbers are concatenated using the current culture's formatting. In some locales a float
        // such as total_time_in_app shows a comma as the decimal separator, sitting beside the
        // colon separators.
        GameAnalytics.NewDesignEvent("start_app" + ":" + local_time + ":" + week_day + ":"
            + consecutive_days + ":" + total_sessions + ":" + total_time_in_app, 1f);
    }

    // Evento cuando se cierra el juego 
    public void ExittApp(float session_length, string local_time, string week_day)
    {
        // The method is named ExittApp, but the id it sends starts with close_app.
        GameAnalytics.NewDesignEvent("close_app" + ":" + session_length + ":" + local_time + ":" + week_day, 1f);
    }

    // Evento cuando se compra un IAP
    public void PurchaseMarket(string id_item, string iap_type, float usd_price, string local_time, string week_day)
    {
        GameAnalytics.NewDesignEvent("IAP_purchase" + ":" + id_item + ":" + iap_type + ":" + usd_price + ":"
            + local_time + ":" + week_day, 1f);
    }

    // Comienza una nueva partida con el car_id que será un número entero al igual que el level.
    public void StartGame(int car_id, int car_upgrade_level, string drive_control)
    {
        GameAnalytics.NewDesignEvent("start_game" + ":" + car_id + ":" + car_upgrade_level + ":" + drive_control, 1f);
    }

    public void UnlockCar(int car_id, int currency_paid, int bp_paid, int discount_applied)
    {
        GameAnalytics.NewDesignEvent("vehicle_purchased" + ":" + car_id + ":" + currency_paid + ":"
            + bp_paid + ":" + discount_applied, 1f);
    }

    public void UpgradeCar(int car_id, int upgrade_level, int upgrade_currency_cost, int upgrade_bp_cost)
    {
        GameAnalytics.NewDesignEvent("upgrade_purchased" + ":" + car_id + ":" + upgrade_level + ":"
            + upgrade_currency_cost + ":" + upgrade_bp_cost, 1f);
    }

    public void UserGetGacha(string gacha_type,
        string card_1_reward,
        string card_2_reward,
        string card_3_reward,
        string card_4_reward,
        string card_5_reward)
    {
        GameAnalytics.NewDesignEvent("gacha_obtained" + ":" + gacha_type + ":" + card_1_reward + ":"
            + card_2_reward + ":" + card_3_reward + ":" + card_4_reward + ":" + card_5_reward, 1f);
    }

    /// <summary>
    /// Challenge Start
    /// </summary>
    public void ChallengeStart(string car_id
        , string challenge_type
        , int challenge_id
        , int requirement
        , string reward1_Type, int reward1_Id, int reward1_Amount
        , string reward2_Type, int reward2_Id, int reward2_Amount
        , string reward3_Type, int reward3_Id, int reward3_Amount)
    {
        // All thirteen arguments go into one id in parameter order. Anything that splits these ids
        // back into fields depends on that order.
        GameAnalytics.NewDesignEvent("challenge_start" + ":" + car_id + ":" + challenge_type + ":" + challenge_id + ":" + requirement + ":"
            + reward1_Type + ":" + reward1_Id + ":" + reward1_Amount + ":"
            + reward2_Type + ":" + reward2_Id + ":" + reward2_Amount + ":"
            + reward3_Type + ":" + reward3_Id + ":" + reward3_Amount, 1f);
    }

    /// <summary>
    /// Challenge End
    /// </summary>
    public void ChallengeEnd(string car_id
        , string challenge_type
        , int challenge_id
        , string result
        , bool is_first_time
        , float score
        , float score_target)
    {
        // is_first_time is a bool, so it appears in the id as True or False.
        GameAnalytics.NewDesignEvent("challenge_ends" + ":" + car_id + ":" + challenge_type + ":" + challenge_id + ":"
            + result + ":" + is_first_time + ":" + score + ":" + score_target, 1f);
    }

    public void ChallengeClaimReward(string reeward_id
        , int reward_value
        , string rerroll_reward_id
        , int rerroll_reward_value
        , string reward_1
        , int reward_1_value
        , string reward_2
        , int reward_2_value
        , string reward_3
        , int reward_3_value)
    {
		GameAnalytics.NewDesignEvent("claim_challenge_reward" + 
			":" + reeward_id + 
			":" + reward_value + 
			":" + rerroll_reward_id + 
			":" + rerroll_reward_value + 
			":" + reward_1 + 
			":" + reward_1_value + 
			":" + reward_2 + 
			":" + reward_2_value + 
			":" + reward_3 + 
			":" + reward_3_value, 1f
		);
    }

	public void BackToGarage()
	{
		// Sends back_to_garage: with a trailing colon and no fields after it.
		GameAnalytics.NewDesignEvent("back_to_garage" + ":", 1f);
	}

	#region MISSION

	public void MissionTimeOut(int mission_id, 
        string mission_type, 
        float mission_target, 
        int slot
        , string result
        , float missionReward
        , bool rewardX2)
	{
		GameAnalytics.NewDesignEvent("missions" + 
			":" + mission_id + 
			":" + mission_type + 
			":" + mission_target + 
			":" + slot + 
			":" + result + 
			":" + missionReward + 
			":" + rewardX2, 1f
		);
	}

	public void MissionClaim(int mission_id, 
        string mission_type, 
        float mission_target, 
        int slot, 
        float mission_reward, 
        bool reward_x2)
	{
		GameAnalytics.NewDesignEvent("claim_mission" + 
			":" + mission_id + 
			":" + mission_type + 
			":" + mission_target + 
			":" + slot + 
			":" + mission_reward + 
			":" + reward_x2, 1f
		);
	}
	#endregion MISSION

	public void BulleyePicked(int badge_id, int car_id, int upgrade_level, string badge_type)
    {
        // BulleyePicked sends its id under the badges prefix, not a name based on the method.
        GameAnalytics.NewDesignEvent("badges" + ":" + badge_id + ":" + car_id + ":"
            + upgrade_level + ":" + badge_type, 1f);
    }

    public void BluePrintPicked(int badge_id, int car_id, int upgrade_level, string blueprint_type)
    {
        GameAnalytics.NewDesignEvent("blueprints" + ":" + badge_id
            + ":" + car_id + ":" + upgrade_level + ":" + blueprint_type, 1f);
    }

	public void BadgesClaim(int car_id, int upgrade_level, bool is_x2, float fill_perc, double reward)
	{
		GameAnalytics.NewDesignEvent("claim_badges" + 
			":" + car_id + 
			":" + upgrade_level + 
			":" + is_x2 + 
			":" + fill_perc + 
			":" + reward, 1f
		);
	}

	public void IncentivedVideoPlayed(string video_location, 
        string local_time, 
        string week_day,
        float currency_earned)
	{
		GameAnalytics.NewDesignEvent("incentivized_video_played" + 
			":" + video_location + 
			":" + local_time + 
			":" + week_day + 
			":" + currency_earned, 1f
		);
	}

	public void IAPStoreAccess(string access_attribution)
	{
		GameAnalytics.NewDesignEvent("iap_store_access" + 
			":" + access_attribution, 1f
		);
	}

	public void VanityPurchase(int car_id, int upgrade_level, int vanity_type_index, string vanity_type, float vanity_price, string vanity_id)
	{
		GameAnalytics.NewDesignEvent("vanity_purchase" + 
			":" + car_id + 
			":" + upgrade_level + 
			":" + vanity_type_index + 
			":" + vanity_type + 
			":" + vanity_price + 
			":" + vanity_id, 1f
		);
	}

	public void RouletteClaim(float reward, string rouletteType)
	{
		GameAnalytics.NewDesignEvent("claim_roulette" + 
			":" + reward + 
			":" + rouletteType, 1f
		);
	}

	public void CarRepaired(string gas_station_id)
	{
		GameAnalytics.NewDesignEvent("car_repaired" + 
			":" + gas_station_id, 1f
		);
	}

	public void PhotoTaken(string sharedOrSaved, string scene, int carID)
	{
		GameAnalytics.NewDesignEvent("photo_taken" + 
			":" + sharedOrSaved + 
			":" + scene + 
			":" + carID, 1f
		);
	}

	public void LoadHeyzapJson(string msg)
	{
		// This overload passes no value, unlike most events here, which send 1f.
		GameAnalytics.NewDesignEvent("heyzap_json" + 
			":" + msg
		);
	}

    public void ForcedToLow(bool forced)
    {
        // Writes 0 into the id when forced is true and 1 when it is false; DetectedRam maps its
        // bool the same way.
        GameAnalytics.NewDesignEvent("ForcedToLow" + 
			":" + (forced ? "0" : "1"), 1f
		);
    }

    public void DetectedRam(bool ram)
    {
        GameAnalytics.NewDesignEvent("DetectedRam" +
            ":" + (ram ? "0" : "1"), 1f
        );
    }

    public void BannerTooHigh(float height)
    {
        GameAnalytics.NewDesignEvent("banner_godzilla" +
            ":" + height, 1f
        );
    }

    public void IncompleteAdRewarded()
    {
        GameAnalytics.NewDesignEvent("incomplete_ad_rewarded");
    }


    #region REVENUE

    public void LogRevenue(string productId, double price, string purchaseAttribution, string receipt, string receiptSignature, string payload) { }

    #endregion

    public void DailyReward(int day)
    {
        // day is appended right after the colon in the literal; for example, day 3 gives
        // daily_reward_claim:3.
        GameAnalytics.NewDesignEvent("daily_reward_claim:" + day);
    }

    public void NotifyRemoteConfigFailed()
    {
        GameAnalytics.NewDesignEvent("remote_config_failed");
    }

    public void TutorialStep01()
    {
        // Each of the ten tutorial methods sends its own fixed id, with no fields and no value.
        GameAnalytics.NewDesignEvent("tutorialStep01");
    }

    public void TutorialStep02()
    {
        GameAnalytics.NewDesignEvent("tutorialStep02");
    }

    public void TutorialStep03()
    {
        GameAnalytics.NewDesignEvent("tutorialStep03");
    }

    public void TutorialStep04()
    {
        GameAnalytics.NewDesignEvent("tutorialStep04");
    }

    public void TutorialStep05()
    {
        GameAnalytics.NewDesignEvent("tutorialStep05");
    }

    public void TutorialStep06()
    {
        GameAnalytics.NewDesignEvent("tutorialStep06");
    }

    public void TutorialStep07()
    {
        GameAnalytics.NewDesignEvent("tutorialStep07");
    }

    public void TutorialStep08()
    {
        GameAnalytics.NewDesignEvent("tutorialStep08");
    }

    public void TutorialStep09()
    {
        GameAnalytics.NewDesignEvent("tutorialStep09");
    }

    public void TutorialStep10()
    {
        GameAnalytics.NewDesignEvent("tutorialStep10");
    }
    #endregion
}
