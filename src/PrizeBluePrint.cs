/*
 * Blueprint prize: it copies its currency type from the BluePrint and chooses its sprite through
 * GUIUtils. Its name is a single space, the same as PrizeUnlockCar, so isEquals treats these
 * prizes as equal.
 */
using UnityEngine;

[System.Serializable]
public class PrizeBluePrint : Prize
{
  public BluePrint bluePrint;
  public PrizeBluePrint(BluePrint bluePrint, int amount, float weight, int id, bool isHide)
  {
      this.id = id;
      this.weight = weight;
      this.amount = amount;
      this.bluePrint = bluePrint;
      this.isHide = isHide;
      name = " ";
      sprite = Singleton<GUIUtils>.instance.GetBluePrintFromCurrencyType(bluePrint.currencyType);
      prizeType = RoulettePrizeType.BLUE_PRINT;
      currencyType = bluePrint.currencyType;
  }
}
