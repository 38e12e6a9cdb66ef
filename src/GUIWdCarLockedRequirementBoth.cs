/*
 * Handles a car priced in two currencies at once, one hard-currency price and one other.
 * UpdateInfo uses a locked car's prices, or for an unlocked car below high level the next level's
 * prices, but only when the array has exactly two entries; otherwise it hides the widget.
 * LoadPriceRequirement shows the non-hard price as balance against price and the hard price on its
 * own, each with its own enabled or hover state. Purchase pays for an unlock with _unlock as
 * callback, or for an upgrade with the inherited _upgrade.
 */
using System;
using UnityEngine;

public class GUIWdCarLockedRequirementBoth : GUIWdCarLockedRequirement
{
    [Header("Icono del coche")]
    public UISprite spIcon;

    [Header("HardCurrency Elements")]
    public UIWidget wdRequirementEnableHardCurrency;
    public UIWidget wdRequirementHoverHardCurrency;

    public UILabel amountHardCurrency;

    private GUIAudioClip guiAudioClip;
    /// <summary>
    /// The prices of the last unlock purchase, kept for the analytics call in _unlock.
    /// </summary>
    private Price[] pricesUnlock;

    public override void UpdateInfo(CarInfo carInfo)
    {
        this.currentCarInfo = carInfo;

        if (!this.currentCarInfo.IsUnlock())
        {
            Price[] _prices = this.currentCarInfo.prices;

            // Only exactly two prices are handled here; any other count hides this widget.
            if (_prices.Length == 2)
            {
                this.LoadPriceRequirement(_prices);
            }
            else
            {
                this.gameObject.SetActive(false);
            }
        }
        else
        {
            if (!this.currentCarInfo.carProgress.isHighLevel())
            {
                Price[] p = this.currentCarInfo.carProgress.GetNextLevel().prices;
                if (p.Length == 2)
                {
                    this.LoadPriceRequirement(p);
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
		if (price != null && price.Length == 2)
        {
            // The two entries are expected to be one hard price and one other. priceX is the first
            // non-hard price and priceHardCurrency the first hard one.
            Price priceX = Array.Find<Price>(price, x => (x.currency != CurrencyType.HARD_CURRENCY));
            Price priceHardCurrency = Array.Find<Price>(price, x => (x.currency == CurrencyType.HARD_CURRENCY));
            // A balance of 300 against a price of 1000 shows 300/1,000 in GUIUtils' culture. The
            // hard label shows the amount only, with no balance.
            this.amount.text = Singleton<ManagerBilling>.instance.GetBalance(priceX.currency).ToString("N0", Singleton<GUIUtils>.instance.ci) + "/" + priceX.amount.ToString("N0", Singleton<GUIUtils>.instance.ci);
            this.amountHardCurrency.text = priceHardCurrency.amount.ToString("N0", Singleton<GUIUtils>.instance.ci);
            this.spIcon.spriteName = "CarIconAlpha_" + this.currentCarInfo.ID;
            this.gameObject.SetActive(true);

            // Each currency is checked on its own, so the non-hard enabled widget and the hard
            // hover widget can show together. The click sound follows the non-hard check only.
            if (priceX.amount <= Singleton<ManagerBilling>.instance.GetBalance(priceX.currency))
            {
                this.guiAudioClip = GUIAudioClip.driveClic;
                NGUITools.SetActive(this.wdRequirementEnable.gameObject, true);
                NGUITools.SetActive(this.wdRequirementHover.gameObject, false);
            }
            else
            {
                this.guiAudioClip = GUIAudioClip.disabledClic;
                NGUITools.SetActive(this.wdRequirementEnable.gameObject, false);
                NGUITools.SetActive(this.wdRequirementHover.gameObject, true);
            }

            if (priceHardCurrency.amount <= Singleton<ManagerBilling>.instance.GetBalance(priceHardCurrency.currency))
            {
                NGUITools.SetActive(this.wdRequirementEnableHardCurrency.gameObject, true);
                NGUITools.SetActive(this.wdRequirementHoverHardCurrency.gameObject, false);
            }
            else
            {
                NGUITools.SetActive(this.wdRequirementEnableHardCurrency.gameObject, false);
                NGUITools.SetActive(this.wdRequirementHoverHardCurrency.gameObject, true);
            }

            // The optional UILabelResizable components refit each label after its text changes.
            if (this.amount.GetComponent<UILabelResizable>())
            {
                this.amount.GetComponent<UILabelResizable>().Resize();
            }

            if (this.amountHardCurrency.GetComponent<UILabelResizable>())
            {
                this.amountHardCurrency.GetComponent<UILabelResizable>().Resize();
            }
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
            // The unlock pays all of pricesInOffers, which are stored first so _unlock can read
            // them.
            this.pricesUnlock = this.currentCarInfo.pricesInOffers;
            Singleton<ManagerBilling>.instance.Buy(this._unlock, this.currentCarInfo.pricesInOffers);
        }
        else
        {
            if (!this.currentCarInfo.carProgress.isHighLevel())
            {
                Singleton<ManagerBilling>.instance.Buy(this._upgrade, this.currentCarInfo.carProgress.progress.prices);
            }
        }
    }

    public override void _unlock()
    {
        this.currentCarInfo.Unlock();
        // Needs pricesUnlock from Purchase to hold one hard price and one other. Prices of 50 hard
        // and 2000 other report 50 and 2000.
        Price priceHard = Array.Find<Price>(pricesUnlock, x => (x.currency == CurrencyType.HARD_CURRENCY));
        Price priceSoft = Array.Find<Price>(pricesUnlock, x => (x.currency != CurrencyType.HARD_CURRENCY));
        Singleton<ManagerAnalitycs>.instance.UnlockCar(this.currentCarInfo.ID, priceHard.amount, priceSoft.amount, 0);
    }
}
