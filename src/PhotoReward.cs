using System;
using UnityEngine;

[Serializable]
public class PhotoReward : DRATAVIOReward
{
    public Price currency = new Price(0, CurrencyType.HARD_CURRENCY);

    /// <summary>
    /// The default amount of 0 gives nothing.
    /// </summary>
    public override void GiveReward()
    {
        // Damos una cantidad de dinero extra si esta configurada
        if (currency.amount > 0)
        {
            Singleton<ManagerBilling>.instance.Give(currency);
        }
    }
}
