/*
 * Car-unlock prize. Prize.Give casts its currencyType to int and passes it to the garage after
 * closing the daily reward. Its sprite is chosen from that currency type, and isHide is false.
 */
using UnityEngine;

[System.Serializable]
public class PrizeUnlockCar : Prize
{
    public PrizeUnlockCar(CurrencyType currencyType, int amount, float weight, int id)
    {
        this.id = id;
        this.weight = weight;
        this.amount = amount;
        isHide = false;
        name = " ";
        sprite = Singleton<GUIUtils>.instance.GetBluePrintFromCurrencyType(currencyType);
        prizeType = RoulettePrizeType.UNLOCK_CAR;
        this.currencyType = currencyType;
    }
}
