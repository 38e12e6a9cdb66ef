/*
 * Builds three prizes for a challenge. Prizes come from the challenge table, with three fixed
 * fallback prizes appended when fewer than three exist. Three are then drawn by weight without
 * replacement, and the result is shuffled by sorting on Random.value.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class ThimblerigUtil {

    public static List<Prize> GetPrizes(int challengeID, bool isFirstTimeCompleted)
    {
        List<Prize> prizesAdjust = new List<Prize>();
        List<Prize> prizes = new List<Prize>();

        prizes.AddRange(Singleton<EconomyManager>.instance.challengeDAO.GetThimblerigPrizeById(challengeID, isFirstTimeCompleted));

        if(prizes.Count < 3){
            Logger.LogError("El challenge con id " + challengeID + "no tiene tres premios en la tabla rewards");
            prizes.Add(EconomyUtil.GetSc(Singleton<EconomyManager>.instance.hardCurrencyDAO.GetQuantity(10), 100, 1));
            prizes.Add(EconomyUtil.GetSc(Singleton<EconomyManager>.instance.hardCurrencyDAO.GetQuantity(100), 100, 2));
            prizes.Add(EconomyUtil.GetSc(Singleton<EconomyManager>.instance.hardCurrencyDAO.GetQuantity(1000), 100, 3));
        }

        List<float> frecuencies = new List<float>();

        for (int i = 0, iMax = prizes.Count; i < iMax; i++)
        {
            frecuencies.Add(prizes[i].weight);
        }

        // Each draw removes the chosen prize and its weight together, keeping indices aligned and
        // preventing repeats. The fallback guarantees at least three prizes, so all three draws
        // find one.
        for (int i = 0, iMax = 3; i < iMax; i++)
        {
            int random = AxesRandom.RandomByFrecuency(frecuencies.ToArray());
            prizesAdjust.Add(prizes[random]);
            frecuencies.RemoveAt(random);
            prizes.RemoveAt(random);
        }

        prizesAdjust = prizesAdjust.OrderBy(x => Random.value).ToList();

        return prizesAdjust;
    }
}
