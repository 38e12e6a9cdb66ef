/*
 * Forwards game analytics events and user properties to the Amplitude SDK through its shared
 * Amplitude.Instance. The constructor must run before the other methods, because it initializes
 * that instance with the given key. Later calls reach the instance directly, and the class holds
 * no fields of its own. Each event method copies its arguments into a string-keyed property
 * dictionary and logs it under a fixed event name. That name often differs from the method name:
 * UnlockCar logs vehicle_purchased, and BannerTooHigh logs banner_godzilla. User-property methods
 * each write one property, and LogRevenue reports purchases through Amplitude's revenue call
 * rather than a plain event.
 */
using UnityEngine;
using System.Collections.Generic;

public class AmplitudeAnalitycsController : IAnalitycsEvents
{
    public AmplitudeAnalitycsController(string key)
    {
        // Configures the shared Amplitude.Instance once with the key. Other methods fetch the same
        // instance again instead of using a stored field, so this local variable is only a
        // shorthand inside the constructor.
        Amplitude amplitude = Amplitude.Instance;

        amplitude.logging = false; // Enable if you want to see the endpoint logs in the console
        amplitude.init(key);
    }

	// ----------------------USER DATA----------------------------

	/// <summary>
	/// TImestamp del primer update de la sesion en esta nueva version
   /// </summary>
	public void FirstUpdateSession(string timeStamp)
	{
        // setOnceUserProperty keeps the first value Amplitude receives for FirstUpdateSession, so
        // later calls with newer timestamps leave the stored value unchanged.
        Amplitude.Instance.setOnceUserProperty("FirstUpdateSession", timeStamp);
    }

	/// <summary>
	/// Atributtion unica
   /// </summary>
	public void Atributtion(string attributtion)
	{
        // Unlike FirstUpdateSession, setUserProperty overwrites any earlier value, so the most
        // recent attribution reported is the one kept.
        Amplitude.Instance.setUserProperty("Atributtion", attributtion);
    }

	/// <summary>
	/// GlobalSpend unica
   /// </summary>
	public void GlobalSpend(float globalSpend)
	{
        // The float is sent exactly as received; the 5- and 10-wide bucketing that
        // GameAnalitycsController.GlobalSpend applies to the same figure does not happen here.
        Amplitude.Instance.setUserProperty("GlobalSpend", globalSpend);
    }

	// ----------------------EVENT----------------------------

	/// <summary>
	/// Cada vez que se inicia el juego, con la informacion del juego
   /// </summary>
	public void StartApp(string local_time, string week_day, int consecutive_days, int total_sessions, float total_time_in_app)
	{
        // These keys are the property names Amplitude stores. Renaming one makes Amplitude record
        // it as a new property, separate from data already collected under the old key.
        Dictionary<string, object> eventProperties = new Dictionary<string, object>()
        {
            {"local_time", local_time},
            {"week_day", week_day},
            {"consecutive_days", consecutive_days},
            {"total_sessions", total_sessions},
            {"total_time_in_app", total_time_in_app}
        };

        Amplitude.Instance.logEvent("start_app", eventProperties);
    }

	/// <summary>
	/// Cada vez que se cierra el juego, con la informacion de la sesion, local_time y week_day
   /// </summary>
	public void ExittApp(float session_length, string local_time, string week_day)
	{
	}

	/// <summary>
	/// Cada compra de IAP que se hace, informacion del item, precio y el momento cuando se hace la compra: 
   /// </summary>
	public void PurchaseMarket(string id_item, string iap_type, float usd_price, string local_time, string week_day)
	{
	}

	/// <summary>
	/// Cada vez que se inicia una partida, solo sera el coche que se usa, y el upgrade_level del coche 
   /// el drive_control: usando steering_wheel o tilt
   /// </summary>
	public void StartGame(int car_id, int car_upgrade_level, string drive_control)
	{
	}

	/// <summary>
	/// Cada vez un usuario desbloquea un coche, informacion del coche, del pago en moneda y blueprints
   /// </summary>
	public void UnlockCar(int car_id, int currency_paid, int bp_paid, int discount_applied)
	{
        // The method is UnlockCar, but the event is logged as vehicle_purchased, the same name
        // GameAnalitycsController uses, so both services report it under one name.
        Dictionary<string, object> eventProperties = new Dictionary<string, object>()
        {
            {"car_id", car_id},
            {"currency_paid", currency_paid},
            {"bp_paid", bp_paid},
            {"discount_applied", discount_applied}
        };

        Amplitude.Instance.logEvent("vehicle_purchased", eventProperties);
    }

	/// <summary>
	/// Cada vez que un usuario hace un upgrade a un coche, informacion de lo comprado
   /// </summary>
	public void UpgradeCar(int car_id, int upgrade_level, int upgrade_currency_cost, int upgrade_bp_cost)
	{
        // The keys and the event name upgrade_purchased match the prefix
        // GameAnalitycsController.UpgradeCar builds, with the same four fields in the same order.
        Dictionary<string, object> eventProperties = new Dictionary<string, object>()
        {
            {"car_id", car_id},
            {"upgrade_level", upgrade_level},
            {"upgrade_currency_cost", upgrade_currency_cost},
            {"upgrade_bp_cost", upgrade_bp_cost}
        };

        Amplitude.Instance.logEvent("upgrade_purchased", eventProperties);
    }

	/// <summary>
	/// Cada vez que se saca una gacha, con la informacion de que habeis sacado por cada Loot
   /// </summary>
	public void UserGetGacha(string gacha_type, 
        string card_1_reward, 
        string card_2_reward, 
        string card_3_reward, 
        string card_4_reward, 
        string card_5_reward)
	{
        // Each of the five card rewards goes under its own numbered key rather than a list, so
        // this event always carries six properties.
        Dictionary<string, object> eventProperties = new Dictionary<string, object>()
        {
            {"gacha_type", gacha_type},
            {"card_1_reward", card_1_reward},
            {"card_2_reward", card_2_reward},
            {"card_3_reward", card_3_reward},
            {"card_4_reward", card_4_reward},
            {"card_5_reward", card_5_reward}
        };

        Amplitude.Instance.logEvent("gacha_obtained", eventProperties);
    }

    public void ChallengeStart(string car_id
        , string challenge_type
        , int challenge_id
        , int requirement
        , string reward1_Type, int reward1_Id, int reward1_Amount
        , string reward2_Type, int reward2_Id, int reward2_Amount
        , string reward3_Type, int reward3_Id, int reward3_Amount)
    {
        // car_id is a string parameter here, whereas UnlockCar, UpgradeCar and the mission and
        // badge events pass car_id as an int.
        Dictionary<string, object> eventProperties = new Dictionary<string, object>() { {"car_id",car_id}
            ,{"challenge_type",challenge_type}
            ,{"challenge_id",challenge_id}
            ,{"requirement",requirement}
            ,{"reward1_Type",reward1_Type}
            ,{"reward1_Id",reward1_Id}
            ,{"reward1_Amount",reward1_Amount}
            ,{"reward2_Type",reward2_Type}
            ,{"reward2_Id",reward2_Id}
            ,{"reward2_Amount",reward2_Amount}
            , {"reward3_Type", reward3_Type}
            , { "reward3_Id",reward3_Id}
            , {"reward3_Amount", reward3_Amount}};

        Amplitude.Instance.logEvent("challenge_start", eventProperties);
    }

    public void ChallengeEnd(string car_id
        , string challenge_type
        , int challenge_id
        , string result
        , bool is_first_time
        , float score
        , float score_target)
    {
        // The event name is challenge_ends, matching the GameAnalitycsController prefix. score and
        // score_target are floats sent unrounded.
        Dictionary<string, object> eventProperties = new Dictionary<string, object>() { {"car_id",car_id}
            ,{"challenge_type", challenge_type}
            , {"challenge_id", challenge_id}
            , {"result", result}
            , {"is_first_time", is_first_time}
            , {"score", score}
            , {"score_target", score_target}};

        Amplitude.Instance.logEvent("challenge_ends", eventProperties);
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
		// Built with explicit Add calls instead of an initializer; both add entries the same way.
		// Dictionary.Add throws ArgumentException on a repeated key, so every key in this list
		// must stay distinct, including the spellings reeward_id and rerroll_reward_id as they
		// stand.
		Dictionary<string, object> eventProperties = new Dictionary<string, object> ();
		eventProperties.Add("reeward_id", reeward_id);
		eventProperties.Add("reward_value", reward_value);
		eventProperties.Add("rerroll_reward_id", rerroll_reward_id);
		eventProperties.Add("rerroll_reward_value", rerroll_reward_value);
		eventProperties.Add("reward_1", reward_1);
		eventProperties.Add("reward_1_value", reward_1_value);
		eventProperties.Add("reward_2", reward_2);
		eventProperties.Add("reward_2_value", reward_2_value);
		eventProperties.Add("reward_3", reward_3);
		eventProperties.Add("reward_3_value", reward_3_value);

        Amplitude.Instance.logEvent("claim_challenge_reward", eventProperties);
    }

	public void BackToGarage()
	{
	}

	public void MissionTimeOut(int mission_id, 
        string mission_type, 
        float mission_target, 
        int slot, 
        string result, 
        float missionReward, 
        bool rewardX2)
	{
        // This is logged under the generic name missions. Its reward keys use camelCase
        // (missionReward, rewardX2), while MissionClaim uses mission_reward and reward_x2, so
        // queries across both events need both spellings.
        Dictionary<string, object> eventProperties = new Dictionary<string, object>()
        {
            {"mission_id", mission_id},
            {"mission_type", mission_type},
            {"mission_target", mission_target},
            {"slot", slot},
            {"result", result },
            {"missionReward", missionReward},
            {"rewardX2", rewardX2}
        };

        Amplitude.Instance.logEvent("missions", eventProperties);
    }

	public void MissionClaim(int mission_id, 
        string mission_type, 
        float mission_target, 
        int slot, 
        float mission_reward, 
        bool reward_x2)
	{
        Dictionary<string, object> eventProperties = new Dictionary<string, object>()
        {
            {"mission_id", mission_id},
            {"mission_type", mission_type},
            {"mission_target", mission_target},
            {"slot", slot},
            {"mission_reward", mission_reward},
            {"reward_x2", reward_x2}
        };

        Amplitude.Instance.logEvent("claim_mission", eventProperties);
    }

    public void BulleyePicked(int badge_id, int car_id, int upgrade_level, string badge_type)
    {
    }

    public void BluePrintPicked(int badge_id, int car_id, int upgrade_level, string blueprint_type)
    {
        // The first value is stored under badge_id even in this blueprint event, and the event
        // name blueprints matches the GameAnalitycsController prefix.
        Dictionary<string, object> eventProperties = new Dictionary<string, object>()
        {
            {"badge_id", badge_id},
            {"car_id", car_id},
            {"upgrade_level", upgrade_level},
            {"blueprint_type", blueprint_type }
        };

        Amplitude.Instance.logEvent("blueprints", eventProperties);
    }

	public void BadgesClaim(int car_id, int upgrade_level, bool is_x2, float fill_perc, double reward)
	{
        // reward is a double, unlike the float rewards in the mission and roulette events.
        // fill_perc is passed as given, with no range check or scaling.
        Dictionary<string, object> eventProperties = new Dictionary<string, object>()
        {
            {"car_id", car_id},
            {"upgrade_level", upgrade_level},
            {"is_x2", is_x2},
            {"fill_perc", fill_perc },
            {"reward", reward}
        };

        Amplitude.Instance.logEvent("claim_badges", eventProperties);
    }

	public void IncentivedVideoPlayed(string video_location, 
        string local_time, 
        string week_day, 
        float currency_earned)
	{
        Dictionary<string, object> eventProperties = new Dictionary<string, object>()
        {
            {"video_location", video_location},
            {"local_time", local_time},
            {"week_day", week_day},
            {"currency_earned", currency_earned}
        };

        Amplitude.Instance.logEvent("incentivized_video_played", eventProperties);
    }

	public void IAPStoreAccess(string access_attribution)
	{
	}

	public void VanityPurchase(int car_id, int upgrade_level, int vanity_type_index, string vanity_type, float vanity_price, string vanity_id)
	{
	}

	public void RouletteClaim (float reward, string rouletteType)
	{
        Dictionary<string, object> eventProperties = new Dictionary<string, object>()
        {
            {"reward", reward},
            {"rouletteType", rouletteType}
        };

        Amplitude.Instance.logEvent("claim_roulette", eventProperties);
    }

	public void CarRepaired (string gas_station_id)
	{
	}

    public void ForcedToLow(bool forced)
    {
    }

    public void DetectedRam(bool ram)
    {
    }

    public void BannerTooHigh(float height)
    {
        // Only the height value is sent. No threshold is checked here, so the caller decides when
        // a banner counts as too high.
        Dictionary<string, object> eventProperties = new Dictionary<string, object>()
        {
            {"height", height}
        };

        Amplitude.Instance.logEvent("banner_godzilla", eventProperties);
    }

    public void IncompleteAdRewarded()
    {
        // Uses the logEvent overload that takes no property dictionary, because this event carries
        // no data.
        Amplitude.Instance.logEvent("incomplete_ad_rewarded");
    }

    public void LogRevenue(string productId, double price, string purchaseAttribution, string receipt, string receiptSignature, string payload)
    {
        // Only the attribution and payload become event properties. The product id, price, receipt
        // and signature travel as logRevenue's own arguments instead.
        Dictionary<string, object> eventProperties = new Dictionary<string, object>()
        {
            {"purchase_attribution", purchaseAttribution},
            {"payload", payload}
        };

        // Writes the product id and price through Logger under the ManagerAnalitycs tag before the
        // revenue call, so this line is already written if the call after it throws.
        Logger.Log("ManagerAnalitycs", "LogRevenue productId: " + productId + ", price: " + price);
        // Quantity is fixed at 1, so price stands for one unit. revenueType and eventProperties
        // are passed by name to skip the overload's other optional parameters.
        Amplitude.Instance.logRevenue(productId, 1, price, receipt, receiptSignature, revenueType: "purchase", eventProperties: eventProperties);
    }

    public void DailyReward(int day)
    {
    }

    public void NotifyRemoteConfigFailed()
    {
    }
    public void TutorialStep01()
    {
    }

    public void TutorialStep02()
    {
    }

    public void TutorialStep03()
    {
    }

    public void TutorialStep04()
    {
    }

    public void TutorialStep05()
    {
    }

    public void TutorialStep06()
    {
    }

    public void TutorialStep07()
    {
    }

    public void TutorialStep08()
    {
    }

    public void TutorialStep09()
    {
    }

    public void TutorialStep10()
    {
    }

    public void PhotoTaken(string sharedOrSaved, string scene, int carID)
    {
    }

    public void LoadHeyzapJson(string msg)
    {
    }
}
