/*
 * Shows the daily-reward button under a car only when that car is still locked and is the car the
 * daily reward will unlock. Discount-offer change and reload events refresh it from the selected
 * car while it is enabled. Price loading, purchase and unlock do nothing here.
 */
using UnityEngine;

/// <summary>
/// Gui wd car locked requirement car unlock in daily reward.
/// </summary>
public class GUIWdCarLockedRequirementCarUnlockInDailyReward : GUIWdCarLockedRequirement
{	
	[Header("Icono del coche")]
	public UISprite spIcon;	
	
	// SoundEvent
	private GUIAudioClip guiAudioClip;
	
	public UIWidget wdDailyButton;
	
	void OnEnable()
	{
		// Nos suscribimos a los eventos de Offers
		ManagerCarDiscountOffer.OnCarDiscountOfferChange += OfferReload;
		ManagerCarDiscountOffer.OnCarDiscountOfferReload += OfferReload;
	}
	
	void OnDisable()
	{
		ManagerCarDiscountOffer.OnCarDiscountOfferChange -= OfferReload;
		ManagerCarDiscountOffer.OnCarDiscountOfferReload -= OfferReload;
	}
	
	// OFFERS
	void OfferReload()
	{
		// Uses the car selected in the loader, not currentCarInfo, so an offer event re-targets
		// the widget to whichever car is selected now.
		UpdateInfo(Singleton<ManagerCarLoader>.instance.selectedCarInfo);
	}	
	
	public override void UpdateInfo (CarInfo carInfo)
	{
		// Save info
		currentCarInfo = carInfo;
		
		#region UNLOCK
		// Both conditions must hold; an unlocked car, or a locked car other than the daily-reward
		// target, hides the button.
		if(!currentCarInfo.IsUnlock() && currentCarInfo.ID == Singleton<EconomyManager>.instance.dailyRewardDAO.GetIdCarToUnlock())
		{
			wdDailyButton.gameObject.SetActive(true);	
		}
		else
		{
			wdDailyButton.gameObject.SetActive(false);	
		}
		#endregion
	}
	
	public override void LoadPriceRequirement(params Price[] price)
	{
	}

	public void ShowDailyReward()
	{
		Singleton<ManagerDailyReward>.instance.LaunchDailyReward();
	}
	
	public override void Purchase ()
	{
	}
	
	public override void _unlock ()
	{
	}
}
