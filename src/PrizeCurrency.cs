/*
 * Hard-currency prize that Give sends to ManagerBilling with HARD_CURRENCY. Its sprite and frame
 * are empty and its name is "hc".
 */
using UnityEngine;

[System.Serializable]
public class PrizeCurrency : Prize
{
  public PrizeCurrency(int amount, int weight, int id)
  {
      this.weight = weight;
      this.amount = amount;
      this.id = id;
      sprite = string.Empty;
      spriteFrame = string.Empty;
      name = "hc";
      prizeType = RoulettePrizeType.HARD_CURRENCY;
      currencyType = CurrencyType.HARD_CURRENCY;
  }
}
