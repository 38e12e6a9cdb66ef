/*
 * Prize that refills all tickets through ManagerTickets.GiveAll. Its amount is fixed at 1, and
 * Give does not read it for this type.
 */
using UnityEngine;

[System.Serializable]
public class PrizeTicketRefill : Prize
{
  public PrizeTicketRefill(int weight, int id)
  {
      this.id = id;
      this.weight = weight;
      amount = 1;
      name = "_ticket all";
      sprite = "tiket_all";
      prizeType = RoulettePrizeType.TICKETS_REFILL;
  }
}
