using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

// The credit store, the bundle offers, the ads and the reward panels, reached from the boot with the scenes' buttons.
public class StoreTests : Play
{
    // Only the roulette's hard currency prizes can come out (the table's other prizes weigh nothing).
    static void HardCurrencyRouletteOnly()
    {
        foreach (Prize p in Singleton<EconomyManager>.instance.rouletteDAO.prizes.Where(p => p.prizeType != RoulettePrizeType.HARD_CURRENCY))
            p.weight = 0;
    }

    // The roulette from the credit store, spun and stopped until its prize is won.
    static Prize SpinTheStoresRoulette()
    {
        Tap("BtCreditStore");
        Tap("BtStoreRoulette");
        TapWhenShown("BtRouletteSpin");
        TapWhenShown("BtRouletteStop", 5);
        for (int i = 0; i < 60 && !Shown("BtRouletteClaim"); i++) Frames(0.5f);
        return Singleton<ManagerRoulette>.instance.prizeNotClaimed;
    }

    [Fact]
    public void APackUnpaidShowsTheFailedPaymentPanelWhichCloses()
    {
        Boot();
        int coins = Balance(CurrencyType.HARD_CURRENCY);
        Tap("BtCreditStore");
        Frames(0.1f);
        // the Android build shows Google Play's icon
        Assert.True(Shown("Android") && !Shown("IOS"));
        Assert.Equal("4.99 EUR", Shown<GUIWdCreditStoreButton>("BtPack3").lbPrice.text);
        Tap("BtPack3");
        Frames(0.5f);

        Assert.Equal(coins, Balance(CurrencyType.HARD_CURRENCY));
        Assert.False(Singleton<ManagerBilling>.instance.controlBuy);
        Assert.Equal("medium_pack", Shown<GUIWdPurchaseFinishController>("PnBuyWrong(Clone)").spIcon.spriteName);
        Tap("BtCloseBuyWrong");
        Frames(0.1f);
        Assert.False(Shown("PnBuyWrong(Clone)"));
    }

    [Fact]
    public void APackPaidGivesTheCoinsOfTheData()
    {
        Boot();
        int coins = Balance(CurrencyType.HARD_CURRENCY);
        Tap("BtCreditStore");
        Frames(0.1f);
        StandardPurchasingModule.answerPaidForTests = true;
        try
        {
            Tap("BtPack2");
            Frames(0.5f);
        }
        finally { StandardPurchasingModule.answerPaidForTests = false; }

        Assert.Equal(coins + 1200, Balance(CurrencyType.HARD_CURRENCY));
        Assert.True(Singleton<ManagerBilling>.instance.HasBuyAnyMarketItem);
        Assert.Equal("small_pack", Shown<GUIWdPurchaseFinishController>("PnBuyRight(Clone)").spIcon.spriteName);
        Tap("BtCloseBuyRight");
        Frames(0.1f);
        Assert.False(Shown("PnBuyRight(Clone)"));
    }

    [Fact]
    public void TheStarterBundleOpensFromTheMenuWithItsContentAndCloses()
    {
        Boot();
        Assert.False(Shown("BtOffer"));
        Tap("BtBundle");
        var offer = Shown<GUIPnPopUpOffer>("PnPopUpOffer(Clone)");
        Assert.True(offer.wdStarterPack.gameObject.activeSelf);
        Assert.Equal("10", offer.lbBlueprintsAmount.text);
        Assert.Equal("1.99 EUR", offer.lbBundlePrice.text);
        Tap("BtCloseOffer");
        Frames(0.1f);
        Assert.False(Shown("PnPopUpOffer(Clone)"));
    }

    [Fact]
    public void WhenTheOfferEndsTheMenuOffersTheStoreAndAfterTheWaitAnotherBundle()
    {
        Boot();
        IAPChronometer chrono = Singleton<IAPChronometer>.instance;
        // ManagerTime hands the time on so
        chrono.AddTime(chrono.chronoController.data.timeLeft);
        Assert.False(Shown("BtBundle"));
        Assert.False(Singleton<ManagerCarDiscountOffer>.instance.isCarOfferAvailable);
        Tap("BtOffer");
        Assert.True(Singleton<ManagerCreditStore>.instance.isCreditStoreOpen);

        chrono.AddTime(chrono.timeWaiting - 1);
        Assert.Null(Singleton<ManagerBundle>.instance.currentBundle);
        chrono.AddTime(1);
        Assert.Equal(chrono.timeOffer, chrono.chronoController.data.timeLeft);
        Frames(0.1f);
        Assert.False(Singleton<ManagerBundle>.instance.data.isStarterPack);
        Assert.NotEqual("com.dratavio.cars.starter", Singleton<ManagerBundle>.instance.currentBundle.id);
        Assert.True(Singleton<ManagerCarDiscountOffer>.instance.isCarOfferAvailable);
        Assert.True(Shown("BtBundle"));
    }

    [Fact]
    public void TheStoresVideoPaysItsCoinsOnceAndTheStoreClosedOpensAgainWithOneTap()
    {
        Boot();
        int coins = Balance(CurrencyType.HARD_CURRENCY);
        Tap("BtCreditStore");
        // tapped twice: one video, paid when it ends
        Tap("BtVideoReward");
        Tap("BtVideoReward");
        Frames(1f);
        Assert.Equal(coins, Balance(CurrencyType.HARD_CURRENCY));
        Frames(1.5f);
        Assert.Equal(coins + Singleton<EconomyManager>.instance.adsDAO.GetHCToWatchVideo(), Balance(CurrencyType.HARD_CURRENCY));
        Assert.Equal(1, Singleton<ManagerAds>.instance.currentsAdsView);

        Tap("BtCloseStore");
        Assert.False(Singleton<ManagerCreditStore>.instance.isCreditStoreOpen);
        Tap("BtCreditStore");
        Assert.True(Singleton<ManagerCreditStore>.instance.isCreditStoreOpen);
    }

    [Fact]
    public void TheTrunksX2PlaysAVideoAndPaysDouble()
    {
        Boot();
        CarTrunkChronometer trunk = Singleton<ManagerCarInfo>.instance.cars[0].carTrunkChronometer;
        // the badges of a bullseye
        trunk.AddAmount(10);
        int coins = Balance(CurrencyType.HARD_CURRENCY);
        int reward = (int)(Singleton<EconomyManager>.instance.carDAO.GetConversionFactorBadgesSC() * trunk.amount);
        Tap("BtGarage");
        Assert.True(Shown("VideoOn") && !Shown("VideoOff"));
        Tap("wdClaimsX2Button");
        Frames(1f);
        Assert.Equal(coins, Balance(CurrencyType.HARD_CURRENCY));
        Frames(1.5f);

        Assert.Equal(coins + 2 * reward, Balance(CurrencyType.HARD_CURRENCY));
        Assert.Equal(0, trunk.amount);
    }

    [Fact]
    public void TheRoulettesX2PlaysAVideoAndPaysDouble()
    {
        Boot();
        HardCurrencyRouletteOnly();
        int coins = Balance(CurrencyType.HARD_CURRENCY);
        Prize won = SpinTheStoresRoulette();
        Tap("BtRouletteDoubleClaim");
        Frames(3f);

        Assert.Equal(coins + 2 * won.amount, Balance(CurrencyType.HARD_CURRENCY));
        Assert.False(Singleton<ManagerRoulette>.instance.isRouletteAvailable);
    }

    [Fact]
    public void TheBannerFollowsTheScreensAndTheMenuAsksForAnInterstitial()
    {
        Boot();
        Assert.Contains("Log: IronSource: banner shown", log);
        Tap("BtGarage");
        Tap("BtDrive");
        Frames(8f);
        Assert.Equal("Log: IronSource: banner hidden", log.Last(l => l.Contains("IronSource: banner")));
        Tap("PauseButton");
        Frames(1f);
        Assert.Equal("Log: IronSource: banner shown", log.Last(l => l.Contains("IronSource: banner")));
        Tap("BtContinue");
        Frames(1f);
        Assert.Equal("Log: IronSource: banner hidden", log.Last(l => l.Contains("IronSource: banner")));

        Tap("PauseButton");
        // the first interstitial's time has come, on the player's third day (no coin flip with the in-house ads)
        Singleton<AdsPlayerManager>.instance.currentDay = 2;
        Singleton<ManagerAdsChronometer>.instance.chrono.AddTime(Singleton<EconomyManager>.instance.adsDAO.GetTimeFirstIntersticial());
        Assert.DoesNotContain("Log: IronSource: interstitial shown", log);
        Tap("BtBackToMenu");
        Frames(10f);
        Assert.Contains("Log: IronSource: interstitial shown", log);
    }

    [Fact]
    public void TheInHouseAdIsTheBundlesPopUpAndTheGarageOpensOnceItCloses()
    {
        Boot();
        // after 25 days without buying, every ad is the game's own
        Singleton<AdsPlayerManager>.instance.currentDay = 25;
        Singleton<ManagerAdsChronometer>.instance.chrono.AddTime(Singleton<EconomyManager>.instance.adsDAO.GetTimeFirstIntersticial());
        WaitForInternetTime();
        Tap("BtGarage");
        Assert.True(Shown("PnPopUpOffer(Clone)"));
        Assert.False(GUIControllerMainMenu.instance.isGarageEnable);
        Tap("BtCloseOffer");
        Assert.True(GUIControllerMainMenu.instance.isGarageEnable);
    }

    [Fact]
    public void WithoutInternetTheInHouseAdIsSkippedAndTheGarageOpens()
    {
        Boot();
        Singleton<AdsPlayerManager>.instance.currentDay = 25;
        Singleton<ManagerAdsChronometer>.instance.chrono.AddTime(Singleton<EconomyManager>.instance.adsDAO.GetTimeFirstIntersticial());
        Singleton<ManagerTime>.instance.isInternetAvailable = false;
        Tap("BtGarage");
        Assert.False(Shown("PnPopUpOffer(Clone)"));
        Assert.True(GUIControllerMainMenu.instance.isGarageEnable);
    }

    [Fact]
    public void TheFreeRouletteGivesItsPrizeAndItsNoticeComesWithTheEndOfTheCountdown()
    {
        Boot();
        HardCurrencyRouletteOnly();
        int coins = Balance(CurrencyType.HARD_CURRENCY);
        Prize won = SpinTheStoresRoulette();
        Tap("BtRouletteClaim");
        Frames(0.5f);
        Assert.Equal(coins + won.amount, Balance(CurrencyType.HARD_CURRENCY));
        Assert.False(Shown("BtRouletteSpin"));
        Tap("BtRouletteBack");
        Frames(0.1f);

        Singleton<ManagerRoulette>.instance.AddTime(Singleton<ManagerRoulette>.instance.chronoController.data.timeLeft - 1);
        Assert.False(Shown("BtNotifyGoToRoulette"));
        Singleton<ManagerRoulette>.instance.AddTime(1);
        Tap("BtCloseNotifyRoulette");
        Frames(0.1f);
        Assert.False(Shown("BtNotifyGoToRoulette"));

        Singleton<ManagerRoulette>.instance.TakeRoulette();
        Singleton<ManagerRoulette>.instance.AddTime(Singleton<EconomyManager>.instance.rouletteDAO.GetTimeBetweenItems());
        Tap("BtNotifyGoToRoulette");
        Frames(0.1f);
        Assert.True(Shown("BtRouletteSpin"));
    }

    [Fact]
    public void ARoulettePrizeWonBeforeQuittingIsStillThereToClaim()
    {
        Boot();
        HardCurrencyRouletteOnly();
        Tap("BtCreditStore");
        Tap("BtStoreRoulette");
        TapWhenShown("BtRouletteSpin");
        Frames(1f);
        int won = Singleton<ManagerRoulette>.instance.prizeNotClaimed.amount;
        int coins = Balance(CurrencyType.HARD_CURRENCY);
        Restart();

        Boot();
        Tap("BtCreditStore");
        Tap("BtStoreRoulette");
        Frames(0.5f);
        Assert.False(Shown("BtRouletteSpin"));
        Tap("BtRouletteClaim");
        Frames(0.5f);
        Assert.Equal(coins + won, Balance(CurrencyType.HARD_CURRENCY));
    }

    [Fact]
    public void TheFreeGachaDealsItsCardsOnceUntilItsCountdownEndsAndOpensAgainWithOneTap()
    {
        Boot();
        int coins = Balance(CurrencyType.HARD_CURRENCY);
        Tap("BtGacha");
        Tap("BtClaimGacha");
        var gacha = Object.FindObjectOfType<GachaController>();
        Assert.Equal(GachaController.CARDS, gacha.cards.Count);
        int dealt = gacha.cards.Where(c => c.prizeType == RoulettePrizeType.HARD_CURRENCY).Sum(c => c.amount);
        Assert.Equal(coins + dealt, Balance(CurrencyType.HARD_CURRENCY));
        Assert.False(Shown("wdGachaNotification"));

        Tap("BtClaimGacha");
        Assert.Equal(coins + dealt, Balance(CurrencyType.HARD_CURRENCY));
        Tap("BtCloseGacha");
        Frames(0.1f);
        Assert.False(Shown("BtClaimGacha"));
        Singleton<ManagerGacha>.instance.AddTime(Singleton<EconomyManager>.instance.gachaDAO.GetTimeBetweenItems());
        Assert.True(Shown("wdGachaNotification"));
        Tap("BtGacha");
        Tap("BtClaimGacha");
        Assert.NotEqual(coins + dealt, Balance(CurrencyType.HARD_CURRENCY));
    }

    [Fact]
    public void TheTopBarsDailyRewardIsClaimedOnceADay()
    {
        Boot();
        DailyRewardDAO dao = Singleton<EconomyManager>.instance.dailyRewardDAO;
        int coins = Balance(CurrencyType.HARD_CURRENCY);
        GameObject notification = Shown<DailyRewardsButton>("DailyRewards").wdNotification.gameObject;
        Assert.True(notification.activeSelf);
        Tap("DailyRewards");
        Tap("BtClaimDailyReward");
        Assert.Equal(coins + dao.GetRewards(true)[0].amount, Balance(CurrencyType.HARD_CURRENCY));
        Assert.False(notification.activeSelf);

        // the same day again: nothing more
        Tap("BtClaimDailyReward");
        Assert.Equal(coins + dao.GetRewards(true)[0].amount, Balance(CurrencyType.HARD_CURRENCY));
        Tap("BtCloseDailyReward");

        // a day later the next one is there
        Singleton<ManagerDailyReward>.instance.AddTime(dao.GetTimeBetweenItems());
        Assert.True(notification.activeSelf);
        Tap("DailyRewards");
        Tap("BtClaimDailyReward");
        Assert.Equal(DailyRewardStates.CLAIMED, Singleton<ManagerDailyReward>.instance.data.actives[1]);
    }
}
