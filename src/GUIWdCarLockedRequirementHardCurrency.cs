/*
 * Shows the hard-currency price for unlocking a locked car, or for upgrading an unlocked one, and
 * starts the purchase through the billing manager. UpdateInfo picks the price and, for a locked
 * car, asks the offer manager for a discount offer, then calls LoadPriceRequirement.
 * LoadPriceRequirement fills the amount label, switches between the enable and hover widgets, and
 * picks the click sound that Purchase later plays. Offer change and reload events re-run
 * UpdateInfo for the selected car while the widget is enabled. Purchase sets priceUnlock, which
 * the _unlock callback reads for analytics.
 */
using UnityEngine;

/// <summary>
/// Gui wd car locked requirement hard currency.
/// </summary>
public class GUIWdCarLockedRequirementHardCurrency : GUIWdCarLockedRequirement
{	
	
	[Header("Icono del coche")]
	public UILabel spIconHCS;	
	public UILabel spIconHCL;	
    [Header("Widget Oferta Compra")]
    public UIWidget wdOffer;

    /// <summary>
    /// Discount offer for the current car's hard-currency price. It is set in UpdateInfo's locked
    /// branch and cleared in the upgrade branch. LoadPriceRequirement and OfferPurchase read it.
    /// </summary>
    private CarDiscountOffer offer;

	// SoundEvent
	private GUIAudioClip guiAudioClip;	
	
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
		UpdateInfo(Singleton<ManagerCarLoader>.instance.selectedCarInfo);
	}	
	
    /// <summary>
    /// Assigned in Purchase just before Buy, so it is null until a locked car's purchase has
    /// started.
    /// </summary>
    private Price priceUnlock;
	public override void UpdateInfo (CarInfo carInfo)
	{
		// Save info
		currentCarInfo = carInfo;
        
		#region UNLOCK
		if(!currentCarInfo.IsUnlock())
		{	
			// Find returns null when the car has no hard-currency price; LoadPriceRequirement then
			// hides this widget.
			Price priceTemp = System.Array.Find(currentCarInfo.prices, x => x.currency == CurrencyType.HARD_CURRENCY);
			if(priceTemp != null)
            {
                // Without an assigned offer widget no offer is fetched, so offer keeps whatever
                // value it last had.
                if(wdOffer != null) 
                {
                    offer = Singleton<ManagerCarDiscountOffer>.instance.GetOfferByCurrencyType(priceTemp.currency, currentCarInfo.ID);
                    if(offer != null)
                    {
                        wdOffer.GetComponent<GUIWdCarOffer>().UpdateGUI(offer, priceTemp);
                        NGUITools.SetActive(wdOffer.gameObject, true);
                        // While the offer widget is shown, this widget's own collider is off, so
                        // it takes no clicks itself.
                        GetComponent<BoxCollider2D>().enabled = false;
                    }
                    else
                    {
                        NGUITools.SetActive(wdOffer.gameObject, false);
                        GetComponent<BoxCollider2D>().enabled = true;
                    }
                }
			}
			
			LoadPriceRequirement(priceTemp);
		}
		#endregion	
		#region UPGRADE
		else
		{
			offer = null;
			if(!currentCarInfo.carProgress.isHighLevel())
			{
				Price[] priceToUpgrade = currentCarInfo.carProgress.GetNextLevel().prices;
				
				// Only a next level with exactly one price is shown. Two prices hide the widget. A
				// single non-hard price makes Find return null, which LoadPriceRequirement also
				// hides.
				if(priceToUpgrade.Length == 1)
				{
					Price priceTemp = System.Array.Find(priceToUpgrade, x => x.currency == CurrencyType.HARD_CURRENCY);
					LoadPriceRequirement(priceTemp);
				}
				else
				{
					gameObject.SetActive(false);
				}
			}
			else
			{
				gameObject.SetActive(false);
			}
		}
		#endregion
	}
	
	public override void LoadPriceRequirement(params Price[] price)
	{
		// A null Price argument arrives as a one-element array holding null, so this check catches
		// a missing hard-currency price.
		if(price[0] != null)
		{	
            if(offer != null)
            {
                // With an offer, the discounted offerPrize is shown on the hover widget whatever
                // the balance is.
                amount.text = offer.offerPrize.ToString("N0", Singleton<GUIUtils>.instance.ci);
                NGUITools.SetActive(wdRequirementHover.gameObject, true);
                NGUITools.SetActive(wdRequirementEnable.gameObject, false);
            }
            else
            {
                amount.text = price[0].amount.ToString("N0", Singleton<GUIUtils>.instance.ci);
                // Affordable means the amount is at most the balance: a price of 500 is enabled
                // with a balance of 500, but not with 499.
                if(price[0].amount <= Singleton<ManagerBilling>.instance.GetBalance(CurrencyType.HARD_CURRENCY))
                {	
                    guiAudioClip = GUIAudioClip.driveClic;
                    NGUITools.SetActive(wdRequirementEnable.gameObject, true);
                    NGUITools.SetActive(wdRequirementHover.gameObject, false);

                    if(spIconHCS != null)
                    {
                        spIconHCS.color = Singleton<GUIUtils>.instance.hardCurrencyAmount;
                    }
                    if(spIconHCL != null)
                    {
                        spIconHCL.color = Singleton<GUIUtils>.instance.hardCurrencyIconL;
                    }
                }
                else
                {
                    guiAudioClip = GUIAudioClip.disabledClic;
                    NGUITools.SetActive(wdRequirementEnable.gameObject, false);
                    NGUITools.SetActive(wdRequirementHover.gameObject, true);
                }
            }
			
			// Shows the widget again in case an earlier call hid it.
			gameObject.SetActive(true);
			
			if(amount.GetComponent<UILabelResizable>())
			{
				amount.GetComponent<UILabelResizable>().Resize();
			}
		}
		else
		{
			gameObject.SetActive(false);
		}
	}
	
	bool flagPurchase = true;
	public override void Purchase ()
	{
		if(flagPurchase)
		{
			flagPurchase = false;
			
			if(!currentCarInfo.IsUnlock())
			{
				Singleton<GUIAudioController>.instance.PlayAudioClip(guiAudioClip);
				
				// The unlock charge comes from pricesInOffers, not prices, and is kept for
				// _unlock's analytics.
				priceUnlock = System.Array.Find(currentCarInfo.pricesInOffers, x => x.currency == CurrencyType.HARD_CURRENCY);
				Singleton<ManagerBilling>.instance.Buy(_unlock, priceUnlock);
			}
			else
			{
				if(!currentCarInfo.carProgress.isHighLevel())
				{
					Singleton<ManagerBilling>.instance.Buy(_upgrade, currentCarInfo.carProgress.progress.prices);
				}
			}
			
			flagPurchase = true;
		}
	}

    public void OfferPurchase()
    {
        Singleton<GUIAudioController>.instance.PlayAudioClip(guiAudioClip);
        // Buys the car selected in the loader, not currentCarInfo, through the offer.
        offer.BuyCarWithDiscount(Singleton<ManagerCarLoader>.instance.selectedCarInfo);
    }

	public override void _unlock ()
	{
		currentCarInfo.Unlock();	
        // The amount goes in the hard-currency slot when priceUnlock is HARD_CURRENCY, otherwise
        // in the next slot; the other slot gets 0.
        Singleton<ManagerAnalitycs>.instance.UnlockCar( currentCarInfo.ID,
                priceUnlock.currency == CurrencyType.HARD_CURRENCY ? priceUnlock.amount : 0, 
                priceUnlock.currency == CurrencyType.HARD_CURRENCY ? 0 : priceUnlock.amount, 
                0);	
	}
}
