/*
 * Chooses and keeps the active car discount offers, at most one in blueprint currencies and one in
 * hard currency, and saves them as JSON in player prefs. Load runs on Start and on each auto-load
 * signal. It first refreshes the offer catalogue from the economy DAO, then restores the saved
 * selection; when nothing was saved or parsing fails, it picks fresh offers. ActiveCarOffers
 * rebuilds the selection and raises OnCarDiscountOfferChange. ReloadCarOffers empties it and
 * raises OnCarDiscountOfferReload. ManagerBundle reads this selection when it picks a bundle.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class ManagerCarDiscountOffer : Singleton<ManagerCarDiscountOffer> {

	#region
	public delegate void CarDiscountOfferChangeCallBack(); 
	public static event CarDiscountOfferChangeCallBack OnCarDiscountOfferChange;

	public delegate void CarDiscountOfferReloadCallBack();
	public static event CarDiscountOfferReloadCallBack OnCarDiscountOfferReload;
	#endregion

	private string PLAYER_PREFS_KEY { get { return Application.bundleIdentifier + "_ManagerCarDiscountOffer"; } }
    string TAG = "ManagerCarDiscountOffer";

    List<CarDiscountOffer> availablesCarOffersInput = new List<CarDiscountOffer>();

	/// <summary>
	/// A null list and an empty list both count as no offer.
	/// </summary>
	public bool isCarOfferAvailable { get { return dataManager.carOfferSelected != null && dataManager.carOfferSelected.Count >0; } }
    public _ManagerDiscountCarOffer dataManager = new _ManagerDiscountCarOffer();
	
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

    void Save()
    {
        Singleton<ManagerPlayerPrefs>.instance.SetString(PLAYER_PREFS_KEY, JsonUtility.ToJson(dataManager));
    }

	void Load()
	{
        // The catalogue has to load before LoadDefault can run, because GetOfferByType filters it.
        availablesCarOffersInput = Singleton<EconomyManager>.instance.carDiscountOfferDAO.GetCarOffers();

		string jsonFile = Singleton<ManagerPlayerPrefs>.instance.GetString(PLAYER_PREFS_KEY, string.Empty);
        if (jsonFile != string.Empty && jsonFile != "{}")
        {
            try
            {
                // The JSON is parsed into a temporary instance and only its list is copied, so
                // dataManager stays untouched if parsing throws.
                _ManagerDiscountCarOffer prevData = new _ManagerDiscountCarOffer();
                JsonUtility.FromJsonOverwrite(jsonFile, prevData);

                dataManager.carOfferSelected = prevData.carOfferSelected;
            }
            catch (ArgumentException e)
            {
                Logger.LogWarning(TAG, "Elemento mal parseado en Load: " + e.Message);
                LoadDefault();
            }
        }
        else
        {
            LoadDefault();
        }
	}

    void LoadDefault()
    {
        // A fresh list is set first so that ActiveCarOffers has a list to clear and fill.
        dataManager.carOfferSelected = new List<CarDiscountOffer>();
        ActiveCarOffers();
    }

    public void ReloadCarOffers()
    {
        // Unlike ActiveCarOffers, this leaves the selection empty; no new offers are picked until
        // ActiveCarOffers runs again.
        dataManager.carOfferSelected.Clear();
        Save();

        if(OnCarDiscountOfferReload != null)
        {
            OnCarDiscountOfferReload();
        }
    }

	public void ActiveCarOffers()
	{
		dataManager.carOfferSelected.Clear ();

		// The blueprint offer is chosen first, then the hard-currency one, and each call adds at
		// most one offer.
		GetOfferByType (true);
		GetOfferByType (false);
        Save();

		if (OnCarDiscountOfferChange != null)
			OnCarDiscountOfferChange ();
	}

	private void GetOfferByType(bool isBluePrint)
	{
		// Only offers for the cars that GetCars(false) returns are considered.
		CarInfo[] lockCars = Singleton<ManagerCarInfo>.instance.GetCars(false);
		List<CarDiscountOffer> availables = new List<CarDiscountOffer> ();

		if(lockCars.Length > 0)
        {
            for (int i = 0, count = lockCars.Length; i < count; i++)
            {
				
				CarInfo carInfo = lockCars[i];
                // Keeps the catalogue offers for this car whose currency fits the requested kind:
                // anything but HARD_CURRENCY for blueprint, HARD_CURRENCY otherwise.
                CarDiscountOffer[] founded = Array.FindAll(availablesCarOffersInput.ToArray(), x => x.carID == carInfo.ID && ((isBluePrint && x.currency != CurrencyType.HARD_CURRENCY) || (!isBluePrint && x.currency == CurrencyType.HARD_CURRENCY)));
                for (int j = 0, counF = founded.Length; j < counF; j++) {
                   
                    Price currentCarPrice = Array.Find(carInfo.prices, y => y.currency == founded[j].currency);
                    // An offer is skipped when the car has no price in that currency or that price
                    // is 0.
                    if(currentCarPrice == null || currentCarPrice.amount == 0)
                    {
                        continue;
                    }
                   // The offer is kept only if the balance is below the price minus offerPrize.
                   // Example: price 100 and offerPrize 60 give 40, so a balance of 30 keeps the
                   // offer and a balance of 40 or more drops it.
                   float amountToDiscount = currentCarPrice.amount - founded[j].offerPrize;
                    if(Singleton<ManagerBilling>.instance.GetBalance(currentCarPrice.currency) < amountToDiscount)
					{
						availables.Add(founded[j]);
					}
					else
					{
						Logger.Log(TAG, "Descartada oferta por tener dinero suficiente para comprar el coche: " +(isBluePrint ? "BLUEPRINT" : "HARD CURRENCY"));
					}
				}
			}

			if(availables.Count > 0)
			{
				// One candidate is drawn at random across all cars, so a car with more matching
				// offers is likelier to be chosen.
				dataManager.carOfferSelected.Add(availables[AxesRandom.Range(0,availables.Count)]);
			}
			else
			{
				Logger.Log(TAG, "No se han encontrado ofertas candidatas, por tanto no ofrecemos ofertas de tipo"+(isBluePrint ? "BLUEPRINT" : "HARD CURRENCY"));
			}
		}
		else
		{
			Logger.Log(TAG, "No se han encontrado coches bloqueados, por tanto no ofrecemos ofertas de tipo "+(isBluePrint ? "BLUEPRINT" : "HARD CURRENCY"));
		}
	}

	public CarDiscountOffer GetOfferByCurrencyType(CurrencyType currencyType, int carID)
	{
		// Returns the first selected offer that matches both the currency and the car, or null.
		foreach (CarDiscountOffer discount in dataManager.carOfferSelected) 
		{
			if(discount.currency == currencyType && discount.carID == carID)
				return discount;
		}

		return null;
	}

	/// <summary>
	/// Return CarDiscountOffer empty if no found
	/// </summary>
	public CarDiscountOffer[] GetOffersByCarId(int carId)
	{
		// Array.FindAll returns an empty array, not null, when nothing matches.
		return Array.FindAll(dataManager.carOfferSelected.ToArray(), x => x.carID == carId);
	}

	public bool isOfferAvailable()
	{
		int totalOffers = 0;
		foreach (var item in dataManager.carOfferSelected) 
		{
			// Counts the selected offers whose car is still locked; the result is true if there is
			// at least one.
			if(!Singleton<ManagerCarInfo>.instance.GetCarInfoById(item.carID).IsUnlock()){
				totalOffers++;
			}
		}
		return totalOffers > 0;
	}
}
