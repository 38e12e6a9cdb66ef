using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The garage's screens: the balances in the top bar, buying a locked car, upgrading, the trunk, and the pop-ups they open.
public class GarageTests : Play
{
    static string N(int amount) { return amount.ToString("N0", Singleton<GUIUtils>.instance.ci); }

    static CarInfo Car(int id) { return Singleton<ManagerCarInfo>.instance.GetCarInfoById(id); }

    static void Give(CurrencyType type, int amount) { Singleton<ManagerBilling>.instance.Give(type, amount); }

    [Fact]
    public void TheTopBarShowsTheCoinsAndTicketsAndCountsUpToTheNewBalance()
    {
        Boot();
        Assert.Equal("0", Label("WdCoins", "Amount"));
        Assert.Equal("5/" + Singleton<ManagerTickets>.instance.MAX_ITEMS_SAVED, Label("WdTickets", "Amount"));

        Give(CurrencyType.HARD_CURRENCY, 2500);
        Frames(0.5f);
        Assert.NotEqual(N(2500), Label("WdCoins", "Amount"));
        Frames(1f);
        Assert.Equal(N(2500), Label("WdCoins", "Amount"));
    }

    [Fact]
    public void ALockedCarPickedInTheListIsBoughtAtItsOfferPriceAndThenDriven()
    {
        Boot();
        Tap("BtGarage");
        TapWhenShown("BtCar2");
        Frames(1f);
        Assert.Equal(2, GUIControllerGarage.instance.GetSelectedCarInfo().ID);
        Assert.True(Shown<GUIWdScrollCarElement>("BtCar2").wdSelected.gameObject.activeSelf);
        Assert.Null(GameObject.Find("BtDrive"));
        // the data's price in coins and blueprints, and the car is a daily reward's prize
        Assert.Equal("0/20", Label("BtBuyCarBoth", "Amount"));
        Assert.Equal(N(5000), Label("BtBuyCarBoth", "AmountCoins"));
        // short of both: the blueprints are asked for first
        Tap("BtBuyCarBoth");
        Frames(0.1f);
        Assert.True(Shown("PnNotEnoughtBlueprints(Clone)"));
        Tap("BtCancelBlueprints");
        Tap("BtCarDailyReward");
        Assert.True(GameObject.Find("PnDailyReward(Clone)"));
        Tap("BtCloseDailyReward");

        // the data's offer for car 2 in coins
        Singleton<ManagerCarDiscountOffer>.instance.dataManager.carOfferSelected = new System.Collections.Generic.List<CarDiscountOffer> { new CarDiscountOffer(2, CurrencyType.HARD_CURRENCY, 4000, 20) };
        Give(CurrencyType.HARD_CURRENCY, 300);
        Assert.Equal(N(4000), Label("BtBuyCarCoins", "Amount"));
        Assert.Equal(N(5000), Label("BtCarOfferCoins", "DiscountPrize"));
        Tap("BtCarOfferCoins");
        Frames(0.1f);
        Assert.Equal(string.Format(Localization.Get("shop_not_enough_sc"), 4000), Shown<UILabel>("lblAmountNeeded").text);
        Tap("BtCancelHC");
        Assert.False(Car(2).IsUnlock());

        Give(CurrencyType.HARD_CURRENCY, 4000);
        Tap("BtCarOfferCoins");
        Assert.True(Car(2).IsUnlock());
        Assert.Equal(300, Balance(CurrencyType.HARD_CURRENCY));
        Frames(4f);
        Tap("BtDrive");
        Frames(5f);
        Assert.Equal("2Game", SceneManager.GetActiveScene().name);
        Assert.Equal(2, Singleton<ManagerCarLoader>.instance.selectedCarInfo.ID);
    }

    [Fact]
    public void ACarBoughtWithoutOfferPaysTheDataPriceAndTooFewBlueprintsOpenTheRoulettesWay()
    {
        Boot();
        Singleton<ManagerCarDiscountOffer>.instance.dataManager.carOfferSelected.Clear();
        Tap("BtGarage");
        TapWhenShown("BtCar3");
        Give(CurrencyType.BLUE_PRINT_3, 39);
        Assert.Equal("39/40", Label("BtBuyCarBlueprints", "Amount"));
        Tap("BtBuyCarBlueprints");
        Frames(0.1f);
        Assert.False(Car(3).IsUnlock());
        Tap("BtBlueprintsRoulette");
        Frames(0.1f);
        Assert.Null(GameObject.Find("PnNotEnoughtBlueprints(Clone)"));
        Assert.NotNull(Object.FindObjectOfType<GUIWdRoulette>());

        Give(CurrencyType.BLUE_PRINT_3, 1);
        Tap("BtBuyCarBlueprints");
        Assert.True(Car(3).IsUnlock());
        Assert.Equal(0, Balance(CurrencyType.BLUE_PRINT_3));
    }

    [Fact]
    public void UpgradingACarPaysTheLevelPriceOfTheDataInCoinsAndBlueprints()
    {
        Boot();
        Car(2).Unlock();
        Give(CurrencyType.HARD_CURRENCY, 1500);
        Give(CurrencyType.BLUE_PRINT_2, 8);
        Tap("BtGarage");
        TapWhenShown("BtCar2");
        Frames(1f);
        Assert.Equal(N(1000), Label("BtUpgradeWithBoth", "AmountCoins"));
        Assert.Equal("8/5", Label("BtUpgradeWithBoth", "Amount"));

        Tap("BtUpgradeCar");
        Frames(0.1f);
        Assert.Equal(2, Car(2).carProgress.level);
        Assert.Equal(500, Balance(CurrencyType.HARD_CURRENCY));
        Assert.Equal(3, Balance(CurrencyType.BLUE_PRINT_2));
        Assert.Equal(Localization.Get("general_level") + " 2", Label("GUIWdCarProgress", "lbAmount"));
        // the next level costs rank 3's price
        Assert.Equal(N(2000), Label("BtUpgradeWithBoth", "AmountCoins"));
    }

    [Fact]
    public void UpgradingWithTooFewCoinsShowsTheNotEnoughPanelWithPacksThatCoverTheRest()
    {
        Boot();
        Give(CurrencyType.HARD_CURRENCY, 300);
        Tap("BtGarage");
        Tap("BtUpgradeWithCoins");
        Frames(0.1f);

        Assert.Equal(1, Car(1).carProgress.level);
        Assert.Equal(300, Balance(CurrencyType.HARD_CURRENCY));
        var notify = Shown<GUIWdNotifyHC>("PnHCNotEnought(Clone)");
        Assert.Equal(string.Format(Localization.Get("shop_not_enough_sc"), 500), notify.lblAmountNeeded.text);
        // 200 short: the mini pack (500 in the data) is the first that covers it, the next one beside it
        Assert.Equal(CreditStore.MINI_PACK, notify.guiWdCreditStoreButton1.creditStore);
        Assert.Equal(CreditStore.SMALL_PACK, notify.guiWdCreditStoreButton2.creditStore);
    }

    [Fact]
    public void TooFewBlueprintsStopsTheUpgradeWithoutTakingTheCoins()
    {
        Boot();
        Car(2).Unlock();
        Give(CurrencyType.HARD_CURRENCY, 1500);
        Give(CurrencyType.BLUE_PRINT_2, 4);
        Tap("BtGarage");
        TapWhenShown("BtCar2");
        Tap("BtUpgradeWithBoth");
        Frames(0.1f);

        Assert.Equal(1, Car(2).carProgress.level);
        Assert.Equal(1500, Balance(CurrencyType.HARD_CURRENCY));
        Assert.Equal(4, Balance(CurrencyType.BLUE_PRINT_2));
        Assert.Null(GameObject.Find("PnHCNotEnought(Clone)"));
        Tap("BtCancelBlueprints");
        Frames(0.1f);
        Assert.Null(GameObject.Find("PnNotEnoughtBlueprints(Clone)"));
    }

    [Fact]
    public void TheMenusDriveButtonDrivesTheOwnedCarAndTheTrunkPopUpLeadsBackToTheGarage()
    {
        Boot();
        // a locked car looked at in the garage is not the one driven
        Tap("BtGarage");
        Tap("BtNextCar");
        Tap("BtBack");
        Tap("BtMenuDrive");
        Frames(5f);
        Assert.Equal("2Game", SceneManager.GetActiveScene().name);
        Assert.Equal(1, Singleton<ManagerCarLoader>.instance.selectedCarInfo.ID);
        Tap("TrunkGame");
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal("0/30", Label("trungGamePopUp", "Amount"));
        Tap("BtCloseTrunk");
        Assert.Equal(1f, Time.timeScale);
        Assert.Null(GameObject.Find("trungGamePopUp"));

        Tap("TrunkGame");
        Tap("BtTrunkGarage");
        Frames(5f);
        Assert.Equal("1MainMenu", SceneManager.GetActiveScene().name);
        Assert.True(GUIControllerMainMenu.instance.isGarageEnable);
    }
}
