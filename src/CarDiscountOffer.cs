/*
 * Describes a discounted price for one car in one currency and runs that purchase.
 * BuyCarWithDiscount stores the car id and a Price built from offerPrize. It then passes
 * GiveCarDiscount to ManagerBilling.Buy as the callback that unlocks the car and reports the
 * spend.
 */
using System;
using UnityEngine;

[Serializable]
public class CarDiscountOffer
{
    public int carID;
    public CurrencyType currency;
    public int offerPrize;
    public int percentage;

    public int carId;
    public Price selected;

    public CarDiscountOffer(int carID, CurrencyType currency, int amountToDiscount, int percentage)
    {
        this.carID = carID;
        this.currency = currency;
        this.percentage = percentage;
        offerPrize = amountToDiscount;
    }

    public void BuyCarWithDiscount(CarInfo car)
    {
        carId = car.ID;
        Price toDiscountPrice = Array.Find(car.prices, x => x.currency == currency);
        selected = new Price(offerPrize, toDiscountPrice.currency);
        Singleton<ManagerBilling>.instance.Buy(GiveCarDiscount, selected);
    }

    void GiveCarDiscount()
    {
        Singleton<ManagerCarInfo>.instance.GetCarInfoById(carId).Unlock();

        // For HARD_CURRENCY the spent amount goes in the first amount argument; for any other
        // currency it goes in the second, and the unused one is 0.
        Singleton<ManagerAnalitycs>.instance.UnlockCar(carId, currency == CurrencyType.HARD_CURRENCY ? selected.amount : 0, currency == CurrencyType.HARD_CURRENCY ? 0 : selected.amount, percentage);
    }

    internal int CompareTo(CarDiscountOffer i1)
    {
        return percentage > i1.percentage ? 1 : -1;
    }
}
