/*
 * A serializable roulette prize record. Give checks prizeType and hands the reward to the matching
 * manager.
 */
using UnityEngine;

[System.Serializable]
public class Prize
{
  public int id;
  public float weight;
  public string name;
  public string sprite;
  public string spriteFrame;
  public int amount;
  public RoulettePrizeType prizeType;
  public CurrencyType currencyType;
  public bool isHide;
  public void Give()
  {
      switch (prizeType)  {
          // Blueprints and hard currency both go through ManagerBilling.Give, which tells them
          // apart by currencyType.
          case RoulettePrizeType.BLUE_PRINT:
              Singleton<ManagerBilling>.instance.Give(currencyType, amount);
              break;
          case RoulettePrizeType.POWER_UP:
              break;
          case RoulettePrizeType.TICKETS_X:
              Singleton<ManagerTickets>.instance.Give(amount);
              break;
          case RoulettePrizeType.TICKETS_REFILL:
              Singleton<ManagerTickets>.instance.GiveAll();
              break;
          case RoulettePrizeType.HARD_CURRENCY:
              Singleton<ManagerBilling>.instance.Give(currencyType, amount);
              break;
          case RoulettePrizeType.UNLOCK_CAR:
              Singleton<ManagerDailyReward>.instance.CloseDailyReward();
              // The integer value of currencyType is passed to the garage. For PrizeUnlockCar,
              // this is the currency type it was built with.
              GUIControllerMainMenu.instance.GoToGarageAfterDailyReward((int)currencyType);
              break;
      }
  }
  
  public bool isEquals(Prize prize)
  {
    // Only names are compared, so a PrizeTicketRefill and a PrizeTicketByTime are equal, since
    // both are named "_ticket all".
    return name == prize.name;
  }
}

[System.Serializable]
public class PowerUp
{
  public string name;
  public string sprite;
}
