using UnityEngine;

/// <summary>
/// Highlights the upgrade icon when the balance covers the next level's prices.
/// </summary>
public class GUIWdCarUpgradeController : MonoBehaviour 
{
	public UILabel lblIconTitle;
	public UILabel lblIconButton;
	
	private CarInfo currentCarInfo;
	
	void OnEnable()
	{
		BillingEvents.OnCurrencyBalanceChanged += OnCurrencyBalanceChanged;
		CarProgressController.OnCarProgressLevelUp += UpdateInfo;
	}
	
	void OnDisable()
	{
		BillingEvents.OnCurrencyBalanceChanged -= OnCurrencyBalanceChanged;
		CarProgressController.OnCarProgressLevelUp -= UpdateInfo;
	}
	
	private void OnCurrencyBalanceChanged(CurrencyType currency)
	{
		// Reuses the last car. Before any car is set, UpdateInfo returns on null.
		UpdateInfo(currentCarInfo);
	}
	
	public void UpdateInfo(CarInfo carInfo)
	{
		// Locked and max-level cars leave the icon unchanged.
		if(carInfo == null || ! carInfo.IsUnlock() || (carInfo.carProgress.isHighLevel())){
			return;
		}
		
		currentCarInfo = carInfo;
		Price[] prices = currentCarInfo.carProgress.GetNextLevel().prices;
		// Takes the first non-hard and the first hard price. A missing price counts as affordable.
		Price currencyPrice = System.Array.Find(prices, delegate(Price x) { return x.currency != CurrencyType.HARD_CURRENCY; });
		Price currencyHardPrice = System.Array.Find(prices, delegate(Price x) { return x.currency == CurrencyType.HARD_CURRENCY; });
		
		// Hay skillpoints y hc o cualquiera de las dos cumplido (excepto sin coste) se adapta la UI
		bool canUpgrade = (currencyPrice == null || currencyPrice.amount <= ManagerBilling.instance.GetBalance(currencyPrice.currency)) &&
					(currencyHardPrice == null || currencyHardPrice.amount <= ManagerBilling.instance.GetBalance(currencyHardPrice.currency));
		
		// Both conditions must hold for the highlight and the button tween.
		if(canUpgrade){
			// Highlight color for upgradeable text
			lblIconTitle.color = GUIUtils.instance.VerdeAguaClaro;
			
			// Start buttons when is upgradeable
			lblIconButton.GetComponent<TweenPosition>().enabled = true;
		}else{
			// Grey for not upgradeable text
			lblIconTitle.color = GUIUtils.instance.GrisClaroFill;

			// Deactivate button upgrade
			lblIconButton.GetComponent<TweenPosition>().enabled = false;
		}
	}
	
	/// <summary>
	/// Upgrade this car.
	/// </summary>
	public void Upgrade()
	{
		// Check if is it possible
		if(! currentCarInfo.IsUnlock() || currentCarInfo.carProgress.isHighLevel())
		{
			return;
		}
		// _Upgrade runs as the purchase callback.
		ManagerBilling.instance.Buy(_Upgrade,currentCarInfo.carProgress.progress.prices);
	}
	
	private void _Upgrade()
	{
		currentCarInfo.carProgress.IncreaseLevel();
	}
}
