using System;

/// <summary>
/// Recompensas diarias: los premios de cada día (los de la primera vez desbloquean un coche) y sus tiempos.
/// </summary>
[Serializable]
public class DailyRewardDAO {
    public Prize[] rewards_first_time;
    public Prize[] rewards;
    public float time_between_items;        // Entre un día y el siguiente (s)
    public float time_between_reset;        // Hasta que se vuelve a empezar (s)

    public Prize[] GetRewards(bool isFirstTime)
    {
        return isFirstTime ? rewards_first_time : rewards;
    }

    // El coche de la recompensa UNLOCK_CAR va en su currencyType
    public int GetIdCarToUnlock()
    {
        Prize unlockCar = Array.Find(rewards_first_time, x => x.prizeType == RoulettePrizeType.UNLOCK_CAR);
        return unlockCar != null ? (int)unlockCar.currencyType : 0;
    }

    public float GetTimeBetweenItems()
    {
        return time_between_items;
    }

    public float GetTimeBetweenResetItems()
    {
        return time_between_reset;
    }
}
