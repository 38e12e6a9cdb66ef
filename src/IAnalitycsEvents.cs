/// <summary>
/// Eventos de analítica que envía cada controlador (GameAnalytics, Amplitude).
/// </summary>
public interface IAnalitycsEvents {
    void FirstUpdateSession(string timeStamp);
    void Atributtion(string attributtion);
    void GlobalSpend(float globalSpend);
    void StartApp(string local_time, string week_day, int consecutive_days, int total_sessions, float total_time_in_app);
    void ExittApp(float session_length, string local_time, string week_day);
    void PurchaseMarket(string id_item, string iap_type, float usd_price, string local_time, string week_day);
    void StartGame(int car_id, int car_upgrade_level, string drive_control);
    void UnlockCar(int car_id, int currency_paid, int bp_paid, int discount_applied);
    void UpgradeCar(int car_id, int upgrade_level, int upgrade_currency_cost, int upgrade_bp_cost);
    void UserGetGacha(string gacha_type, string card_1_reward, string card_2_reward, string card_3_reward, string card_4_reward, string card_5_reward);
    void ChallengeStart(string car_id, string challenge_type, int challenge_id, int requirement, string reward1_Type, int reward1_Id, int reward1_Amount, string reward2_Type, int reward2_Id, int reward2_Amount, string reward3_Type, int reward3_Id, int reward3_Amount);
    void ChallengeEnd(string car_id, string challenge_type, int challenge_id, string result, bool is_first_time, float score, float score_target);
    void ChallengeClaimReward(string reeward_id, int reward_value, string rerroll_reward_id, int rerroll_reward_value, string reward_1, int reward_1_value, string reward_2, int reward_2_value, string reward_3, int reward_3_value);
    void BackToGarage();
    void MissionTimeOut(int mission_id, string mission_type, float mission_target, int slot, string result, float missionReward, bool rewardX2);
    void MissionClaim(int mission_id, string mission_type, float mission_target, int slot, float mission_reward, bool reward_x2);
    void BulleyePicked(int badge_id, int car_id, int upgrade_level, string badge_type);
    void BluePrintPicked(int badge_id, int car_id, int upgrade_level, string blueprint_type);
    void BadgesClaim(int car_id, int upgrade_level, bool is_x2, float fill_perc, double reward);
    void IncentivedVideoPlayed(string video_location, string local_time, string week_day, float currency_earned);
    void IAPStoreAccess(string access_attribution);
    void VanityPurchase(int car_id, int upgrade_level, int vanity_type_index, string vanity_type, float vanity_price, string vanity_id);
    void RouletteClaim(float reward, string rouletteType);
    void CarRepaired(string gas_station_id);
    void PhotoTaken(string sharedOrSaved, string scene, int carID);
    void LoadHeyzapJson(string msg);
    void ForcedToLow(bool forced);
    void DetectedRam(bool ram);
    void BannerTooHigh(float height);
    void IncompleteAdRewarded();
    void LogRevenue(string productId, double price, string purchaseAttribution, string receipt, string receiptSignature, string payload);
    void DailyReward(int day);
    void NotifyRemoteConfigFailed();
    void TutorialStep01();
    void TutorialStep02();
    void TutorialStep03();
    void TutorialStep04();
    void TutorialStep05();
    void TutorialStep06();
    void TutorialStep07();
    void TutorialStep08();
    void TutorialStep09();
    void TutorialStep10();
}
