using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Panel del gacha: la tirada gratis saca cartas con premio, las da y gasta el crono de ManagerGacha.
/// </summary>
public class GachaController : MonoBehaviour
{
    public delegate void FreeGachaClaimedCallBack();
    public static event FreeGachaClaimedCallBack OnFreeGachaClaimed;

    public const int CARDS = 5;

    public List<Prize> cards = new List<Prize>();

    /// <summary>
    /// Botón de tirada gratis: no hace nada hasta que el crono del gacha termina.
    /// </summary>
    public void ClaimFreeGacha()
    {
        if (!Singleton<ManagerGacha>.instance.chronoController.data.isAvailable)
            return;

        Singleton<ManagerGacha>.instance.chronoController.Reload();

        List<Prize> prizes = new List<Prize>(Singleton<EconomyManager>.instance.gachaDAO.GetPrizes());
        float[] weights = prizes.ConvertAll(p => p.weight).ToArray();

        cards.Clear();
        for (int i = 0; i < CARDS; i++)
        {
            Prize card = prizes[AxesRandom.RandomByFrecuency(weights)];
            card.Give();
            cards.Add(card);
        }

        Singleton<GUIAudioController>.instance.PlayAudioClip(GUIAudioClip.gachaReward);
        Singleton<ManagerAnalitycs>.instance.UserGetGacha(Analitycs_GACHA_TYPE.FREE,
            UtilRewards.GetStringByRoulettePrize(cards[0]), UtilRewards.GetStringByRoulettePrize(cards[1]), UtilRewards.GetStringByRoulettePrize(cards[2]),
            UtilRewards.GetStringByRoulettePrize(cards[3]), UtilRewards.GetStringByRoulettePrize(cards[4]));

        if (OnFreeGachaClaimed != null)
            OnFreeGachaClaimed();
    }
}
