/*
 * Has the same type, name and sprite as PrizeTicketRefill, so Give calls GiveAll. It also stores
 * timeIlimited, and its amount is fixed at 1.
 */
using UnityEngine;

[System.Serializable]
public class PrizeTicketByTime : Prize
{
  public float timeIlimited;
  public PrizeTicketByTime(float timeIlimited, int weight, int id)
  {
      this.id = id;
      this.weight = weight;
      this.timeIlimited = timeIlimited;
      amount = 1;
      name = "_ticket all";
      sprite = "tiket_all";
      prizeType = RoulettePrizeType.TICKETS_REFILL;
  }
}
