using System;

/// <summary>
/// Anuncios: segmentos de jugador por días sin comprar, tiempos y recompensas de los vídeos.
/// </summary>
[Serializable]
public class AdsDAO {
    public delegate void ReloadAdsParamsCallBack();
    public static event ReloadAdsParamsCallBack OnReloadAdsParams;

    public AdsBO ads;
    public AdsPlayerBO[] players;               // unknow_purchaser, no_purchaser_1 ... no_purchaser_6
    public AdsPlayerPurchaserBO purchaser;

    public AdsPlayer[] GetAdsPlayers()
    {
        AdsPlayer[] res = new AdsPlayer[players.Length];
        for (int i = 0, end = players.Length; i < end; i++)
        {
            res[i] = new AdsPlayer(players[i].days_played_without_purchase, players[i].time_between_interstitial, players[i].percentage_heyzap, players[i].percentage_crosspromo);
        }
        return res;
    }

    public AdsPlayer GetAdsPlayerPurchaser()
    {
        return new AdsPlayer(purchaser.days_played_without_purchase, purchaser.time_between_interstitial, purchaser.percentage_heyzap, purchaser.percentage_crosspromo);
    }

    public float GetTimeFirstIntersticial()
    {
        return ads.time_first_ad;
    }

    public int GetHCToWatchVideo()
    {
        return ads.video_reward_sc;
    }

    public int MaxVideoRewardsAvailable()
    {
        return ads.max_amount_video_reward;
    }

    public float VideoRewardCoolDown()
    {
        return ads.video_reward_cooldown;
    }
}
