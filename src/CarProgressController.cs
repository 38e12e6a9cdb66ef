/*
 * Tracks a car's upgrade level and stores it as JSON in player prefs under a key built from the
 * car ID. It asks the economy manager's car data for the level limit and for the progress entry,
 * with its prices, for the current level. CarInfo calls Load with itself. IncreaseLevel then bumps
 * the level, refreshes the progress entries, saves, and raises a static level-up event that the
 * performance configuration listens to. It also reports the price paid to analytics. CanUpgrade
 * checks unlock state, the level limit and the player's balances.
 */
using UnityEngine;
using System;

public class CarProgressController : MonoBehaviour
{
    public int level = 1;
    public int levelMax = 1;
    private CarInfo carInfo;

    public delegate void CarProgressLevelUpCallBack(CarInfo carInfo);
    public static CarProgressLevelUpCallBack OnCarProgressLevelUp;
    private string PLAYER_PREFS_KEY
    {
        get
        {
            return Application.bundleIdentifier + "_CarProgressController_" + carInfo.ID;
        }
    }



    public CarProgress progress;
    public CarProgress progressNextLevel;


    public void Load(CarInfo carInfo)
    {
        // A null car falls back to the first car in ManagerCarInfo's list.
        if (carInfo == null)
        {
            this.carInfo = ManagerCarInfo.instance.cars[0];
        }
        else
        {
            this.carInfo = carInfo;
        }
        Load();
    }

    void Load()
    {
        string jsonString = Singleton<ManagerPlayerPrefs>.instance.GetString(PLAYER_PREFS_KEY, string.Empty);

        if (jsonString != string.Empty && jsonString != "{}")
        {
            CarProgressData cpd = new CarProgressData();
            JsonUtility.FromJsonOverwrite(jsonString, cpd);
            try
            {
                level = cpd.level;
            }
            catch (ArgumentException err)
            {
                Logger.LogWarning("CarProgressController", "Elemento mal parseado en Load: " + err.Message);
                level = 1;
            }

        }
        else
        {
            // Without saved data the level starts at 1.
            this.level = 1;
        }
        levelMax = Singleton<EconomyManager>.instance.carDAO.GetProgressLimitLevel(carInfo);

        this.progress = Singleton<EconomyManager>.instance.carDAO.GetProgressByCarAnLevel(carInfo, this.level);
        this.progressNextLevel = LoadNextLevel();
    }

    public void Save()
    {
        CarProgressData cpd = new CarProgressData();
        cpd.level = level;
        Singleton<ManagerPlayerPrefs>.instance.SetString(PLAYER_PREFS_KEY, JsonUtility.ToJson(cpd));
    }

    #region ProgressGetters
    public CarProgress GetNextLevel()
    {
        return this.progressNextLevel;
    }

    private CarProgress LoadNextLevel()
    {
        if (isHighLevel())
        {
            return null;
        }
        return Singleton<EconomyManager>.instance.carDAO.GetProgressByCarAnLevel(carInfo, this.level);
    }
    #endregion

    public void IncreaseLevel()
    {
        // The prices are captured before the level changes, so analytics report what this upgrade
        // cost rather than the next one.
        CarProgress lastProgress = new CarProgress(level, this.progress.prices);

        level++;
        this.progress = Singleton<EconomyManager>.instance.carDAO.GetProgressByCarAnLevel(carInfo, this.level);
        this.progressNextLevel = LoadNextLevel();

        Save();

        if (OnCarProgressLevelUp != null)
        {
            OnCarProgressLevelUp(carInfo);
        }

        // Any price not in hard currency is treated as the soft one; a missing price is reported
        // as 0.
        Price hc = Array.Find(lastProgress.prices, x => x.currency == CurrencyType.HARD_CURRENCY);
        Price sc = Array.Find(lastProgress.prices, x => x.currency != CurrencyType.HARD_CURRENCY);

        Singleton<ManagerAnalitycs>.instance.UpgradeCar(carInfo.ID, level, hc != null ? hc.amount : 0, sc != null ? sc.amount : 0);
    }

    #region LevelChecks
    public bool isHighLevel()
    {
        // Equality, not greater-or-equal: a level above levelMax does not count as the highest
        // level.
        return this.levelMax == this.level;
    }

    public int GetHighLevel()
    {
        return this.levelMax;
    }

    public bool CanUpgrade()
    {
        if (!carInfo.IsUnlock() || isHighLevel())
        {
            return false;
        }

        Price[] myPrices = this.progress.prices;

        Price sc = Array.Find(myPrices, x => x.currency != CurrencyType.HARD_CURRENCY);
        Price hc = Array.Find(myPrices, x => x.currency == CurrencyType.HARD_CURRENCY);

        bool scOK = false;
        bool hcOK = false;

        // A missing price in either currency counts as affordable; a cost of 500 against a balance
        // of 500 passes because the check is less-or-equal.
        if (sc == null || (sc != null && sc.amount <= Singleton<ManagerBilling>.instance.GetBalance(sc.currency)))
        {
            scOK = true;
        }

        if (hc == null || (hc != null && hc.amount <= Singleton<ManagerBilling>.instance.GetBalance(hc.currency)))
        {
            hcOK = true;
        }

        return scOK && hcOK;
    }
    #endregion
}

[Serializable]
public class CarProgress
{
    public int level;
    public Price[] prices;

    public CarProgress(int level, Price[] prices)
    {
        this.level = level;
        this.prices = prices;
    }
}

[Serializable]
public class CarProgressData
{
    public int level;
}
