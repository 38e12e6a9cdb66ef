/*
 * Builds a string key for a roulette prize from its type. Blueprints use the name of their
 * currency type, hard currency adds the prize id after "sc_", and every other type uses the name
 * of its prize type.
 */
using UnityEngine;

public class UtilRewards {

    public static string GetStringByRoulettePrize(Prize prize)
    {
        string result = "";
        switch (prize.prizeType)
        {
            case RoulettePrizeType.BLUE_PRINT:
                result = prize.currencyType.ToString();
                break;
            case RoulettePrizeType.HARD_CURRENCY:
                // Example: a hard-currency prize with id 3 gives "sc_3".
                result = "sc_" + prize.id;
                break;
            case RoulettePrizeType.TICKETS_REFILL:
                result = RoulettePrizeType.TICKETS_REFILL.ToString();
                break;
            case RoulettePrizeType.TICKETS_X:
                result = RoulettePrizeType.TICKETS_X.ToString();
                break;
            default:
                result = prize.prizeType.ToString();
                break;
        }
        return result;
    }
}
