/*
 * Keeps the player's current bundle offer and saves it as JSON in player prefs, under a key built
 * from the app bundle identifier. Load runs on Start and on each auto-load signal. It refreshes
 * the bundle catalogue from the economy DAO and restores the saved data, or falls back to the
 * starter bundle. ActiveBundle picks a new bundle from the car discount offers that
 * ManagerCarDiscountOffer holds at that moment, so those offers must already be chosen.
 * GiveCurrentBundle pays out the current bundle and then clears it. OnBundleChange fires after a
 * choice and OnBundleReload after a clear.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class ManagerBundle : Singleton<ManagerBundle>
{
    #region DELEGATES
    public delegate void BundleChangeCallBack(Bundle bundle);
    public static event BundleChangeCallBack OnBundleChange;

    public delegate void BundleReloadCallBack();
    public static event BundleReloadCallBack OnBundleReload;
    #endregion

    string TAG = "ManagerBundle";
    private string KEY_PLAYER_PREFS { get { return Application.bundleIdentifier + "_ManagerBundle"; } }

    public bool isBundleAvailable { get { return currentBundle != null; } }
    public List<Bundle> availablesBundles = new List<Bundle>();

    public ManagerBundleData data = new ManagerBundleData();
    /// <summary>
    /// A stored bundle with a null or empty id counts as no bundle, so both currentBundle and
    /// isBundleAvailable treat it as absent.
    /// </summary>
    public Bundle currentBundle { get { return (data.currentBundle != null && data.currentBundle.id != null && data.currentBundle.id.Length > 0) ? data.currentBundle : null; } }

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

    public void Save()
    {
        Singleton<ManagerPlayerPrefs>.instance.SetString(KEY_PLAYER_PREFS, JsonUtility.ToJson(data));
    }
    void Load()
    {
        string jsonFile = Singleton<ManagerPlayerPrefs>.instance.GetString(KEY_PLAYER_PREFS, string.Empty);
        availablesBundles = Singleton<EconomyManager>.instance.bundleDAO.GetBundles();

        // An empty string or an empty JSON object means nothing was saved, so the starter bundle
        // is used.
        if (jsonFile != string.Empty && jsonFile != "{}")
        {
            try
            {
                // FromJsonOverwrite fills the existing data instance in place. A malformed string
                // throws ArgumentException, which leads to the default state.
                JsonUtility.FromJsonOverwrite(jsonFile, data);
                Singleton<LocalNotificationsManager>.instance.notificacionBundlesStarterLeft.mustShow = data.isStarterPack;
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
        // The default offers the DAO's starter bundle and marks it as starter, which also turns on
        // the starter-pack notification.
        data.currentBundle = Singleton<EconomyManager>.instance.bundleDAO.GetStarterBundle();
        data.isStarterPack = true;
        Singleton<LocalNotificationsManager>.instance.notificacionBundlesStarterLeft.mustShow = data.isStarterPack;

        if (OnBundleChange != null)
        {
            OnBundleChange(currentBundle);
        }
    }

    public void ReloadBunde()
    {
        // Clearing only nulls the bundle and saves; isStarterPack and the notification flag keep
        // their values.
        data.currentBundle = null;
        Save();

        if (OnBundleReload != null)
        {
            OnBundleReload();
        }
    }

    public void GiveCurrentBundle()
    {
        if (currentBundle != null)
        {
            currentBundle.Give();
        }
        
        // The reload runs even when there was no current bundle to give.
        ReloadBunde();
    }

    public void ActiveBundle()
    {
        data.isStarterPack = false;
        Singleton<LocalNotificationsManager>.instance.notificacionBundlesStarterLeft.mustShow = data.isStarterPack;

		// A blueprint offer (any currency other than HARD_CURRENCY) takes priority over a
		// hard-currency offer. With no offer at all, the choice falls to the cars. Only the first
		// matching offer of each kind is looked at.
		CarDiscountOffer offerBP = Array.Find(Singleton<ManagerCarDiscountOffer>.instance.dataManager.carOfferSelected.ToArray(), x => x.currency != CurrencyType.HARD_CURRENCY);
		if (offerBP != null)
		{
			Logger.Log(TAG, "Se han encontrado ofertas de tipo BP");
			// A random bundle is drawn from those whose blueprint currency equals the offer's
			// currency; if none match, the previous bundle stays.
			Bundle[] bundles = Array.FindAll(availablesBundles.ToArray(), x => x.bluprintsCurrency == offerBP.currency);
			if (bundles.Length > 0)
			{
				data.currentBundle = bundles[AxesRandom.Range(0,bundles.Length)];
			}
		}
		else
		{
			Logger.Log(TAG, "No se han encontrado ofertas de tipo BP");
			CarDiscountOffer offeHC = Array.Find(Singleton<ManagerCarDiscountOffer>.instance.dataManager.carOfferSelected.ToArray(), x => x.currency == CurrencyType.HARD_CURRENCY);
			if (offeHC != null)
			{
				// Here the blueprint currency's integer value is compared with the offer's car id,
				// e.g. car id 3 matches a bundle whose bluprintsCurrency casts to 3.
				Bundle[] bundles = Array.FindAll(availablesBundles.ToArray(), x => (int)x.bluprintsCurrency == offeHC.carID);
				if (bundles.Length > 0)
				{
					data.currentBundle = bundles[AxesRandom.Range(0, bundles.Length)];
				}
			}
			else 
			{
				Logger.Log(TAG, "No se han encontrado ofertas de tipo HC");
				// Bundles for every car that GetCarsHighLevel(false) returns go into one pool, and
				// a single draw is made from it, so cars with more bundles are likelier to win.
				CarInfo[] cars = Singleton<ManagerCarInfo>.instance.GetCarsHighLevel(false);
				if (cars.Length > 0)
				{
					Logger.Log(TAG, "Hay coches que aún no estan al maximo");
					List<Bundle> lisAvailables = new List<Bundle>();

					for (int i = 0, count = cars.Length; i < count; i++) {

						CarInfo carInfo = cars [i];
						Bundle[] bundles = Array.FindAll (availablesBundles.ToArray (), x => (int)x.bluprintsCurrency == carInfo.ID);
						if (bundles.Length > 0) {
							lisAvailables.AddRange(bundles);
						}	
					}

					if (lisAvailables.Count > 0)
					{
						data.currentBundle = lisAvailables[AxesRandom.Range(0,lisAvailables.Count)];
					}
				}
				else
				{
					// This branch indexes the catalogue directly, so it needs availablesBundles to
					// be non-empty.
					data.currentBundle = availablesBundles[AxesRandom.Range(0, availablesBundles.Count)];
					Logger.Log(TAG, "Todos los coches estan al maximo");
				}
			} 
		}

        // Save and the change event run after any branch, even one that chose nothing and kept the
        // previous bundle.
        Save();

        if(OnBundleChange != null)
        {
            OnBundleChange(currentBundle);
        }
    }

    public bool IsBundleStarter(string id)
    {
        Bundle availableBundle = Array.Find(availablesBundles.ToArray(), x => x.id == id);

        // Returns true when no catalogue bundle has this id, and false when one does.
        return availableBundle != null ? false : true;
    }
}
