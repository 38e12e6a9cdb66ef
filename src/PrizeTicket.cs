/*
 * Ticket prize granted through ManagerTickets.Give. Its name includes the amount, so an amount of
 * 3 gives "_ticket x3".
 */
using UnityEngine;

[System.Serializable]
public class PrizeTicket : Prize
{
  public PrizeTicket(int amount, int weight, int id)
  {
      this.id = id;
      this.weight = weight;
      this.amount = amount;
      name = "_ticket x" + amount;
      sprite = "tiket";
      prizeType = RoulettePrizeType.TICKETS_X;
  }
}
