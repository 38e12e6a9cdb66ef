using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The roulette, the gacha, the daily reward and the rewarded video, driven by the handlers their buttons call.
public class RewardTests : Play
{
    // The persistent managers the rewards go through, in a loaded (empty) scene; the device is offline, so the countdowns move only when told.
    static void Managers()
    {
        SceneManager.LoadScene("Empty");
        Frames(0.05f);
        Obj<ManagerPlayerPrefs>("ManagerPlayerPrefs");
        Obj<EconomyManager>("EconomyManager");
        Obj<ManagerBilling>("ManagerBilling");
        Obj<ManagerTickets>("ManagerTickets");
        Obj<ManagerAnalitycs>("ManagerAnalitycs", a => a.mustShow = false);
        Obj<BackButton>("BackButton");
        Obj<GUIUtils>("GUIUtils");
        Obj<ManagerScenes>("ManagerScenes", m => m.gameObject.AddComponent<SceneLoader>());
        Obj<ManagerTime>("ManagerTime", t => { t.timeablesObjects = new List<GameObject>(); t.GetComponent<InternetTimeUtility>().enabled = false; });
        Audio(null, new AudioElement { type = GUIAudioClip.gachaReward, clip = (AudioClip)Resources.Load("GUISounds/gachaReward", typeof(AudioClip)) });
    }

    // Spins and stops the wheel, then waits for the winning tile to reach the centre.
    static void SpinAndStop(GUIWdRoulette roulette)
    {
        roulette.Tirar();
        Frames(2.5f);
        Assert.True(roulette.wdParar.gameObject.activeSelf);
        roulette.Parar();
        for (int i = 0; i < 60 && !roulette.wdClaimButtons.gameObject.activeSelf; i++) Frames(0.5f);
        Assert.True(roulette.wdClaimButtons.gameObject.activeSelf);
    }

    // The roulette screen from its prefab in scenes.json: tiles one unit wide slide left from five slots, turn back at LimitLeft and win at Pos1, the centre.
    static GUIWdRoulette OpenRoulette()
    {
        Singleton<ManagerRoulette>.instance.pnRoulette = UnityEngine.SceneManagement.SceneManager.FindPrefab("PnRoulette");
        Singleton<ManagerRoulette>.instance.LaunchRoulette();
        Frames(0.1f);
        return Object.FindObjectOfType<GUIWdRoulette>();
    }

    // Only the roulette's hard currency prizes can come out (the table's other prizes weigh nothing).
    static void HardCurrencyRouletteOnly()
    {
        foreach (Prize p in Singleton<EconomyManager>.instance.rouletteDAO.prizes.Where(p => p.prizeType != RoulettePrizeType.HARD_CURRENCY))
            p.weight = 0;
    }

    [Fact]
    public void FreeRouletteSpinGivesItsPrizeAndStartsTheCountdownBeforeTheNext()
    {
        Managers();
        Obj<ManagerRoulette>("ManagerRoulette");
        Frames(0.1f);
        HardCurrencyRouletteOnly();
        GUIWdRoulette roulette = OpenRoulette();
        Assert.True(roulette.wdTirar.gameObject.activeSelf);
        int hc = Balance(CurrencyType.HARD_CURRENCY);

        SpinAndStop(roulette);
        Prize won = Singleton<ManagerRoulette>.instance.prizeNotClaimed;
        Assert.Same(won, roulette.ruleta.itemPrizes.Single(t => Vector3.Distance(t.transform.position, roulette.ruleta.center.transform.position) < 0.5f).prize);
        roulette.Claim();
        Frames(0.5f);

        Assert.Equal(hc + won.amount, Balance(CurrencyType.HARD_CURRENCY));
        Assert.Null(Singleton<ManagerRoulette>.instance.prizeNotClaimed);
        Assert.False(Singleton<ManagerRoulette>.instance.isRouletteAvailable);
        float wait = Singleton<EconomyManager>.instance.rouletteDAO.GetTimeBetweenItems();
        Assert.Equal(wait, Singleton<ManagerRoulette>.instance.chronoController.data.timeLeft);
        Assert.False(roulette.wdTirar.gameObject.activeSelf);
        Assert.True(roulette.wdCrono.gameObject.activeSelf);

        // A second spin is refused while the countdown runs...
        roulette.Tirar();
        Frames(0.5f);
        Assert.Null(Singleton<ManagerRoulette>.instance.prizeNotClaimed);
        Singleton<ManagerRoulette>.instance.AddTime(wait - 1);
        Assert.False(roulette.wdTirar.gameObject.activeSelf);

        // ...and allowed once it ends.
        Singleton<ManagerRoulette>.instance.AddTime(1);
        Assert.True(roulette.wdTirar.gameObject.activeSelf);
        SpinAndStop(roulette);
    }

    [Fact]
    public void RoulettePrizeWonBeforeQuittingIsStillThereToClaim()
    {
        Managers();
        Obj<ManagerRoulette>("ManagerRoulette");
        Frames(0.1f);
        HardCurrencyRouletteOnly();
        OpenRoulette().Tirar();
        Frames(1f);
        int won = Singleton<ManagerRoulette>.instance.prizeNotClaimed.amount;
        int hc = Balance(CurrencyType.HARD_CURRENCY);
        Singleton<BackButton>.instance.ExecuteBackButtonAction();
        Frames(0.1f);

        Restart();
        Managers();
        Obj<ManagerRoulette>("ManagerRoulette");
        Frames(0.1f);
        GUIWdRoulette roulette = OpenRoulette();

        Assert.Equal(won, roulette.ruleta.premioGanador.amount);
        Assert.True(roulette.wdClaimButtons.gameObject.activeSelf);
        Assert.False(roulette.wdTirar.gameObject.activeSelf);
        roulette.Claim();
        Frames(0.5f);
        Assert.Equal(hc + won, Balance(CurrencyType.HARD_CURRENCY));
        Assert.False(Singleton<ManagerRoulette>.instance.isRouletteAvailable);
    }

    [Fact]
    public void FreeGachaDealsItsCardsOnceUntilItsCountdownEnds()
    {
        Managers();
        Obj<ManagerGacha>("ManagerGacha", g => g.prefabGacha = UnityEngine.SceneManagement.SceneManager.FindPrefab("PnGacha"));
        Frames(0.1f);
        int claimed = 0;
        GachaController.FreeGachaClaimedCallBack count = () => claimed++;
        GachaController.OnFreeGachaClaimed += count;
        try
        {
            Singleton<ManagerGacha>.instance.LaunchGacha();
            Frames(0.1f);
            var gacha = Singleton<ManagerGacha>.instance.pnGacha.GetComponent<GachaController>();
            int hc = Balance(CurrencyType.HARD_CURRENCY);

            UICamera.Notify(GameObject.Find("BtClaimGacha"), "OnClick", null);
            Assert.Equal(GachaController.CARDS, gacha.cards.Count);
            Assert.Equal(hc + gacha.cards.Where(c => c.prizeType == RoulettePrizeType.HARD_CURRENCY).Sum(c => c.amount), Balance(CurrencyType.HARD_CURRENCY));
            Assert.Equal(1, claimed);
            Assert.False(Singleton<ManagerGacha>.instance.chronoController.data.isAvailable);

            gacha.ClaimFreeGacha();
            Assert.Equal(1, claimed);
            Singleton<ManagerGacha>.instance.AddTime(Singleton<EconomyManager>.instance.gachaDAO.GetTimeBetweenItems());
            gacha.ClaimFreeGacha();
            Assert.Equal(2, claimed);
        }
        finally { GachaController.OnFreeGachaClaimed -= count; }
    }

    [Fact]
    public void DailyRewardIsClaimedOnceADay()
    {
        Managers();
        Obj<ManagerDailyReward>("ManagerDailyReward", d => d.pnReward = UnityEngine.SceneManagement.SceneManager.FindPrefab("PnDailyReward"));
        var button = Obj<DailyRewardsButton>("DailyRewardsButton", b => b.wdNotification = new GameObject("Notification").AddComponent<UIWidget>());
        Frames(0.1f);
        ManagerDailyReward daily = Singleton<ManagerDailyReward>.instance;
        DailyRewardDAO dao = Singleton<EconomyManager>.instance.dailyRewardDAO;
        Assert.True(button.wdNotification.gameObject.activeSelf);
        int hc = Balance(CurrencyType.HARD_CURRENCY);

        button.OpenDailyRewards();
        Assert.True(daily.rewardIsOpen);
        UICamera.Notify(GameObject.Find("BtClaimDailyReward"), "OnClick", null);
        Assert.Equal(hc + dao.GetRewards(true)[0].amount, Balance(CurrencyType.HARD_CURRENCY));
        Assert.False(button.wdNotification.gameObject.activeSelf);

        // The same day again: nothing more.
        daily.Claim();
        Assert.Equal(hc + dao.GetRewards(true)[0].amount, Balance(CurrencyType.HARD_CURRENCY));
        Assert.Equal(DailyRewardStates.CURRENT_NOT_ENABLE, daily.data.actives[1]);

        // A day later the next reward is there.
        daily.AddTime(dao.GetTimeBetweenItems());
        Assert.True(button.wdNotification.gameObject.activeSelf);
        Assert.Equal(DailyRewardStates.CURRENT, daily.data.actives[1]);
        daily.Claim();
        Assert.Equal(DailyRewardStates.CLAIMED, daily.data.actives[1]);
    }

    // The credit store's video button, on a manager of ads holding its ironSource controller, after the player accepted COPPA.
    static GUIWdCreditStoreController AdsAndCreditStore()
    {
        Managers();
        Obj<AdsPlayerManager>("AdsPlayerManager");
        Obj<ManagerAdsChronometer>("ManagerAdsChronometer");
        Obj<ManagerAds>("ManagerAds", a =>
        {
            a.ironsource = a.gameObject.AddComponent<IronsourceDRATAVIO>();
            a.customAdsController = a.gameObject.AddComponent<CustomAdsController>();
        });
        var store = Obj<GUIWdCreditStoreController>("PnCreditStore", s =>
        {
            s.wdVideoOff = W<UIWidget>("VideoOff", s.transform);
            s.wdVideoReward = W<UIWidget>("VideoReward", s.transform);
            s.wdVideoRewardCompleted = W<UIWidget>("VideoRewardCompleted", s.transform);
            s.tweenGoldIcon = W<TweenScale>("GoldIcon", s.transform);
            s.lbNoAds = W<UILabel>("NoAds", s.transform);
        });
        Frames(0.1f);
        Singleton<ManagerAds>.instance.Init();
        return store;
    }

    [Fact]
    public void RewardedVideoWatchedThroughManagerAdsGivesItsHardCurrencyOnce()
    {
        GUIWdCreditStoreController store = AdsAndCreditStore();
        int hc = Balance(CurrencyType.HARD_CURRENCY);

        // Before the video has loaded the button gives nothing.
        store.GiveCreditsByAds();
        Frames(1f);
        Assert.Equal(hc, Balance(CurrencyType.HARD_CURRENCY));
        Assert.True(Singleton<ManagerAds>.instance.CanWathcVideoReward());

        // Tapped twice: one video, paid when it ends.
        store.GiveCreditsByAds();
        store.GiveCreditsByAds();
        Frames(1f);
        Assert.Equal(hc, Balance(CurrencyType.HARD_CURRENCY));
        Frames(1.5f);
        Assert.Equal(hc + Singleton<EconomyManager>.instance.adsDAO.GetHCToWatchVideo(), Balance(CurrencyType.HARD_CURRENCY));
        Assert.Equal(1, Singleton<ManagerAds>.instance.currentsAdsView);
    }
}
