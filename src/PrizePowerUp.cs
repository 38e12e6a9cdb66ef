/*
 * Power-up prize that takes its name and sprite from the given PowerUp. Its id is never set, so it
 * stays 0.
 */
using UnityEngine;

[System.Serializable]
public class PrizePowerUp : Prize
{
  public PowerUp powerUp;
  public PrizePowerUp(PowerUp powerUp, int amount, int weight)
  {
      this.weight = weight;
      this.amount = amount;
      this.powerUp = powerUp;
      name = powerUp.name;
      sprite = powerUp.sprite;
      prizeType = RoulettePrizeType.POWER_UP;
  }
}
