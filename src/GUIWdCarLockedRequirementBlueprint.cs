/*
 * Handles a car priced in a single non-hard currency. For a locked car, UpdateInfo looks up a
 * discount offer in that currency and shows either the offer widget or the normal price. For an
 * unlocked car below high level, it shows the next level's price only when that level has exactly
 * one price, and hides the widget otherwise. LoadPriceRequirement writes the balance against the
 * price and chooses the enabled or hover widget and click sound. Purchase or OfferPurchase then
 * spends the currency. While enabled, the widget refreshes itself on offer change and reload
 * events.
 */
using System;
using UnityEngine;

public class GUIWdCarLockedRequirementBlueprint : GUIWdCarLockedRequirement
{
    [Header("Icono del coche")]
    public UISprite spIcon;

    [Header("Widget Oferta Compra")]
    public UIWidget wdOffer;
    /// <summary>
    /// Set by UpdateInfo for locked cars and cleared for unlocked ones. While it is set,
    /// LoadPriceRequirement shows the offer price.
    /// </summary>
    private CarDiscountOffer offer;

    /// <summary>
    /// Chosen in LoadPriceRequirement from whether the balance covers the price. Purchase and
    /// OfferPurchase play it.
    /// </summary>
    private GUIAudioClip guiAudioClip;
    /// <summary>
    /// The price spent by the last unlock purchase, kept so _unlock can report its currency and
    /// amount.
    /// </summary>
    private Price priceUnlock;

    void OnEnable()
    {
        ManagerCarDiscountOffer.OnCarDiscountOfferChange += OfferReload;
        ManagerCarDiscountOffer.OnCarDiscountOfferReload += OfferReload;
    }

    void OnDisable()
    {
        ManagerCarDiscountOffer.OnCarDiscountOfferChange -= OfferReload;
        ManagerCarDiscountOffer.OnCarDiscountOfferReload -= OfferReload;
    }

    void OfferReload()
    {
        // Takes the car from ManagerCarLoader rather than currentCarInfo, so after an offer event
        // the widget follows the car the garage last shown.
        this.UpdateInfo(Singleton<ManagerCarLoader>.instance.selectedCarInfo);
    }

    public override void UpdateInfo(CarInfo carInfo)
    {
        this.currentCarInfo = carInfo;

        if (!this.currentCarInfo.IsUnlock())
        {
            // Takes the first price not in hard currency. The result is null when every price is
            // hard currency or the array is empty.
            Price price = Array.Find<Price>(this.currentCarInfo.prices, x => (x.currency != CurrencyType.HARD_CURRENCY));
            if (price != null && this.wdOffer != null)
            {
                this.offer = Singleton<ManagerCarDiscountOffer>.instance.GetOfferByCurrencyType(price.currency, this.currentCarInfo.ID);
                if (this.offer != null)
                {
                    this.wdOffer.GetComponent<GUIWdCarOffer>().UpdateGUI(this.offer, price);
                    NGUITools.SetActive(this.wdOffer.gameObject, true);
                    // This widget's own collider stops taking taps while the offer widget is
                    // shown.
                    this.GetComponent<BoxCollider2D>().enabled = false;
                }
                else
                {
                    NGUITools.SetActive(this.wdOffer.gameObject, false);
                    this.GetComponent<BoxCollider2D>().enabled = true;
                }
            }
            // Also called with a null price, in which case LoadPriceRequirement hides the widget.
            this.LoadPriceRequirement(price);
        }
        else
        {
            this.offer = null;
            if (!this.currentCarInfo.carProgress.isHighLevel())
            {
                // Only a next level with exactly one price belongs here, and the Both widget
                // handles two prices. If the single price is hard currency, Find returns null and
                // the widget hides.
                Price[] prices = this.currentCarInfo.carProgress.GetNextLevel().prices;
                if (prices.Length == 1)
                {
                    Price price = Array.Find<Price>(prices, x => (x.currency != CurrencyType.HARD_CURRENCY));
                    this.LoadPriceRequirement(price);
                }
                else
                {
                    this.gameObject.SetActive(false);
                }
            }
            else
            {
                this.gameObject.SetActive(false);
            }
        }
    }

    public override void LoadPriceRequirement(params Price[] price)
    {
        if (price[0] != null)
        {
            if (this.offer != null)
            {
                // With an offer, the label shows the balance against the offer price, such as 1200
                // over 1500, using N0 in GUIUtils' culture. The hover state is forced on without
                // comparing the two.
                this.amount.text = Singleton<ManagerBilling>.instance.GetBalance(price[0].currency).ToString("N0", Singleton<GUIUtils>.instance.ci) + "/" + offer.offerPrize.ToString("N0", Singleton<GUIUtils>.instance.ci);
                NGUITools.SetActive(this.wdRequirementHover.gameObject, true);
                NGUITools.SetActive(this.wdRequirementEnable.gameObject, false);
            }
            else
            {
                this.amount.text = Singleton<ManagerBilling>.instance.GetBalance(price[0].currency).ToString("N0", Singleton<GUIUtils>.instance.ci) + "/" + price[0].amount.ToString("N0", Singleton<GUIUtils>.instance.ci);

                // Affordable when price <= balance. A price of 500 with a balance of 500 enables
                // the widget with the drive click, while a balance of 499 shows the hover state
                // with the disabled click.
                if (price[0].amount <= Singleton<ManagerBilling>.instance.GetBalance(price[0].currency))
                {
                    this.guiAudioClip = GUIAudioClip.driveClic;
                    NGUITools.SetActive(this.wdRequirementEnable.gameObject, true);
                    NGUITools.SetActive(this.wdRequirementHover.gameObject, false);
                    this.amount.color = Singleton<GUIUtils>.instance.blueprintAmount;
                }
                else
                {
                    this.guiAudioClip = GUIAudioClip.disabledClic;
                    NGUITools.SetActive(this.wdRequirementEnable.gameObject, false);
                    NGUITools.SetActive(this.wdRequirementHover.gameObject, true);
                }
            }

            // The sprite name is built from the car ID, so ID 7 gives CarIconAlpha_7.
            this.spIcon.spriteName = "CarIconAlpha_" + this.currentCarInfo.ID;
            // Activating here also re-shows a widget that was hidden earlier.
            this.gameObject.SetActive(true);
        }
        else
        {
            this.gameObject.SetActive(false);
        }
    }

    public override void Purchase()
    {
        if (!this.currentCarInfo.IsUnlock())
        {
            Singleton<GUIAudioController>.instance.PlayAudioClip(this.guiAudioClip);
            // Unlocking spends the first non-hard price from pricesInOffers, an array separate
            // from prices, which is used for display.
            this.priceUnlock = Array.Find<Price>(this.currentCarInfo.pricesInOffers, x => (x.currency != CurrencyType.HARD_CURRENCY));
            Singleton<ManagerBilling>.instance.Buy(this._unlock, this.priceUnlock);
        }
        else
        {
            if (!this.currentCarInfo.carProgress.isHighLevel())
            {
                // The upgrade pays carProgress.progress.prices with the inherited _upgrade as
                // callback. At high level nothing happens.
                Singleton<ManagerBilling>.instance.Buy(this._upgrade, this.currentCarInfo.carProgress.progress.prices);
            }
        }
    }

    public void OfferPurchase()
    {
        Singleton<GUIAudioController>.instance.PlayAudioClip(this.guiAudioClip);
        // The offer runs the discounted purchase for ManagerCarLoader's selected car, not for
        // currentCarInfo.
        this.offer.BuyCarWithDiscount(Singleton<ManagerCarLoader>.instance.selectedCarInfo);
    }

    public override void _unlock()
    {
        this.currentCarInfo.Unlock();
        // Needs Purchase to have set priceUnlock first. Analytics takes the hard amount second and
        // the other amount third; this unlock price is never hard currency, so a price of 800
        // reports 0 and 800.
        Singleton<ManagerAnalitycs>.instance.UnlockCar(this.currentCarInfo.ID, (this.priceUnlock.currency == CurrencyType.HARD_CURRENCY) ? this.priceUnlock.amount : 0, (this.priceUnlock.currency != CurrencyType.HARD_CURRENCY) ? this.priceUnlock.amount : 0, 0);
    }
}
