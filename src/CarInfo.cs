/*
 * Represents one car by its ID. It keeps the car's unlock flag and buy order in a small record
 * stored as JSON in player prefs, and fetches its base prices from the economy manager. It then
 * hands itself to each attached configuration component so that component can load its own state.
 * Load runs on Start and again whenever the auto-load signal fires while enabled. Save writes this
 * record and then asks each present component to save.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CarInfo : MonoBehaviour
{
    public delegate void CarInfoUnlockedCallBack();
    /// <summary>
    /// Static, so every car shares it; Unlock raises it without saying which car was unlocked.
    /// </summary>
    public static CarInfoUnlockedCallBack OnCarInfoUnlocked;
    public int ID;
    public Price[] prices;
    public float frontLightsValue;



    //Car referencies
    public GameObject driveableCar;
    public GameObject dummyCar;
    public CarStatus currentCarStatus;

    [Header("Referencias a los configuradores")]
    public CarVisualConfiguration carVisualsConfiguration;
    public CarPerformanceConfiguration carPerformanceConfiguration;
    public CarTrunkChronometer carTrunkChronometer;
    public CarProgressController carProgress;

    /// <summary>
    /// Persisted part of the car's state; Load either overwrites it from stored JSON or fills it
    /// with first-car or locked defaults.
    /// </summary>
    private CarInfo_Data dataCarInfo = new CarInfo_Data();
    public GameObject escenadeprueba;


    [SerializeField]
    public int IR
    {
        get
        {
            return carPerformanceConfiguration.GetCurrentIR();
        }
    }

    [SerializeField]
    public int IR_NEXT
    {
        get
        {
            return carPerformanceConfiguration.GetNextIR();
        }
    }

    [SerializeField]
    public int IR_HIGH
    {
        get
        {
            return carPerformanceConfiguration.GetHighIR();
        }
    }

    /// <summary>
    /// Replaces each base price with the offer price in the same currency when such an offer
    /// exists, keeping the order of prices. For example, base prices in two currencies with an
    /// offer in only one give the offer amount for that currency and the base price for the other.
    /// With no offers, the base array itself is returned.
    /// </summary>
    public Price[] pricesInOffers
    {
        get
        {
            CarDiscountOffer[] carOffers = Singleton<ManagerCarDiscountOffer>.instance.GetOffersByCarId(this.ID);
            if (carOffers != null && carOffers.Length > 0)
            {
                List<Price> temprices = new List<Price>();

                for (int i = 0, c = prices.Length; i < c; i++)
                {
                    CarDiscountOffer specificOffer = System.Array.Find(carOffers, x => x.currency == prices[i].currency);

                    if (specificOffer != null)
                    {
                        temprices.Add(new Price(specificOffer.offerPrize, specificOffer.currency));
                    }
                    else
                    {
                        temprices.Add(prices[i]);
                    }
                }
                return temprices.ToArray();
            }

            return this.prices;
        }
    }


    /// <summary>
    /// The key is the bundle identifier followed by CarInfo_ and the ID, so each car ID has its own
    /// stored record.
    /// </summary>
    private string PLAYER_PREFS_KEY
    {
        get { return Application.bundleIdentifier + "CarInfo_" + ID; }
    }

    /// <summary>
    /// Hash and equality depend on ID only, so two components with the same ID compare equal in
    /// collections.
    /// </summary>
    public override int GetHashCode()
    {
        return this.ID.GetHashCode();
    }

    public override bool Equals(System.Object obj)
    {
        // If parameter is null return false.

        if (obj == null)
        {
            return false;
        }

        // If parameter cannot be cast to CarInfo return false.
        CarInfo p = obj as CarInfo;
        if (p == null)
        {
            return false;
        }

        // Return true if the fields match:
        return (ID.Equals(p.ID));
    }

    void OnEnable()
    {
        AutoLoad.OnAutoLoadSignal += Load;
    }

    void OnDisable()
    {
        AutoLoad.OnAutoLoadSignal -= Load;
    }

    void Start()
    {

        Load();

    }

    private void Load()
    {
        string jsonString = Singleton<ManagerPlayerPrefs>.instance.GetString(PLAYER_PREFS_KEY, string.Empty);

        // Both an empty string and an empty JSON object count as no saved data.
        if (jsonString != string.Empty && jsonString != "{}")
        {
            JsonUtility.FromJsonOverwrite(jsonString, dataCarInfo);
        }
        else
        {
            //Si es el primer coche jugable lo desbloqueo y le doy un buy order
            if (ManagerCarInfo.firstCar == ID)
            {
                dataCarInfo.buyOrder = 1;
                dataCarInfo.unlock = true;
            }
            else
            {
                dataCarInfo.buyOrder = 0;
                dataCarInfo.unlock = false;
            }
        }
        // Prices are fetched again on every load and are not part of the saved record.
        prices = Singleton<EconomyManager>.instance.carDAO.GetPricesById(ID);


        if (carVisualsConfiguration != null)
        {
            carVisualsConfiguration.Load(this);

        }
        // Progress loads before performance, so maximulLevel already holds the car's highest
        // progress level when the performance component computes its percentages.
        if (carProgress)
        {
            carProgress.Load(this);

            if (carPerformanceConfiguration)
            {
                carPerformanceConfiguration.maximulLevel = carProgress.GetHighLevel();

            }
        }
        if (carPerformanceConfiguration != null)
        {
            carPerformanceConfiguration.Load(this);
        }
        if (carTrunkChronometer)
        {
            carTrunkChronometer.Load(this);

        }
        if (currentCarStatus)
        {
            currentCarStatus.Load();

        }
    }

    public void Save()
    {
        Singleton<ManagerPlayerPrefs>.instance.SetString(PLAYER_PREFS_KEY, JsonUtility.ToJson(this.dataCarInfo));

        if (carVisualsConfiguration)
            carVisualsConfiguration.Save();

        if (carPerformanceConfiguration)
        {
            carPerformanceConfiguration.Save();
        }
        if (carProgress)
            carProgress.Save();
        if (carTrunkChronometer)
            carTrunkChronometer.Save();
    }

    public void Unlock()
    {
        dataCarInfo.unlock = true;
        Save();

        // Raised only after Save has been called, so listeners see the unlocked flag already
        // written.
        if (OnCarInfoUnlocked != null)
        {
            OnCarInfoUnlocked();
        }
    }

    public bool IsUnlock()
    {
        return dataCarInfo.unlock;
    }

    /// <summary>
    /// Returns 0 when no car status component is attached.
    /// </summary>
    public float CheckCurrentSpeed()
    {
        float curVelocity = 0f;

        if (currentCarStatus != null)
        {
            curVelocity = currentCarStatus.GetCurrentVelocity();
        }

        return curVelocity;
    }

    public float GetUpgradePercentage()
    {
        return carPerformanceConfiguration.performanceUpgrade.performancePercentage;
    }
}

[System.Serializable]
public class CarInfo_Data
{
    public bool unlock;
    public int buyOrder;
}
