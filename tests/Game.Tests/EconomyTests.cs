using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Purchasing;
using Xunit;

// Economía y compras: precios de data/Economy.json, gasto de monedas con ManagerBilling.Buy, packs del store.
public class EconomyTests : Play
{
    ManagerBilling billing;
    GameObject uiRoot;

    // Los managers de la escena de inicio y la raíz del interfaz, como los tiene la escena.
    void Scene()
    {
        uiRoot = new GameObject("UIRoot");
        uiRoot.AddComponent<UIRootController>();
        new GameObject("ManagerPlayerPrefs").AddComponent<ManagerPlayerPrefs>();
        new GameObject("EconomyManager").AddComponent<EconomyManager>();
        new GameObject("BackButton").AddComponent<BackButton>();
        new GameObject("GUIAudioController").AddComponent<GUIAudioController>();
        new GameObject("GUIUtils").AddComponent<GUIUtils>();
        new GameObject("ManagerCreditStore").AddComponent<ManagerCreditStore>();
        billing = new GameObject("ManagerBilling").AddComponent<ManagerBilling>();
        billing.pnHCNotEnought = SceneManager.FindPrefab("PnHCNotEnought");
        billing.pnBuyRight = SceneManager.FindPrefab("PnBuyRight");
        billing.pnBuyWrong = SceneManager.FindPrefab("PnBuyWrong");
        Frames(0.1f);
    }

    // Lo que se registra en analítica al mejorar o comprar (el jugador ya ha aceptado el aviso COPPA)
    static void Analytics()
    {
        new GameObject("ManagerAnalitycs").AddComponent<ManagerAnalitycs>().Init();
    }

    static T Child<T>(GameObject parent, string name) where T : Component
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent.transform);
        return go.AddComponent<T>();
    }

    static GUIWdCreditStoreButton StoreButton(GameObject parent, string name)
    {
        var button = Child<GUIWdCreditStoreButton>(parent, name);
        button.creditStore = CreditStore.UNKOWN;
        button.spIcon = Child<UISprite>(button.gameObject, "Icon");
        button.lbAmount = Child<UILabel>(button.gameObject, "Amount");
        button.lbPrice = Child<UILabel>(button.gameObject, "Price");
        return button;
    }

    // Coche 2 del garaje (en la tabla: 5000 monedas y 20 planos, niveles de los rangos 2 a 5) con su panel de progreso.
    CarInfo Car(out GUIPnCarProgress panel)
    {
        Analytics();
        var go = new GameObject("Car2");
        var car = go.AddComponent<CarInfo>();
        car.ID = 2;
        car.carProgress = go.AddComponent<CarProgressController>();
        new GameObject("ManagerCarInfo").AddComponent<ManagerCarInfo>().cars.Add(car);

        var pn = new GameObject("PnCarProgress");
        panel = pn.AddComponent<GUIPnCarProgress>();
        panel.wdMaxLevel = Child<UIWidget>(pn, "MaxLevel");
        panel.wdButtonPay = Child<UIWidget>(pn, "Pay");
        panel.wdBluePrint = Child<UIWidget>(pn, "BluePrint");
        panel.lbAmount = Child<UILabel>(pn, "Level");
        panel.lbPriceSC = Child<UILabel>(pn, "PriceSC");
        panel.lbPriceSCBluePrint = Child<UILabel>(pn, "PriceBluePrint");
        panel.fillBar = Child<UISprite>(pn, "Fill");
        Frames(0.1f);
        return car;
    }

    [Fact]
    public void APackPaidInTheStoreGivesTheCoinsOfTheData()
    {
        Scene();
        Analytics();
        new GameObject("MoneyConverter").AddComponent<MoneyConverter>();
        var button = StoreButton(new GameObject("CreditStore"), "SmallPack");
        button.creditStore = CreditStore.SMALL_PACK;
        Frames(0.1f);

        StandardPurchasingModule.answerPaidForTests = true;
        try
        {
            button.Buy();
            Frames(0.1f);
        }
        finally
        {
            StandardPurchasingModule.answerPaidForTests = false;
        }

        Assert.Equal(1200, billing.GetBalance(CurrencyType.HARD_CURRENCY));
        Assert.True(billing.HasBuyAnyMarketItem);
        Assert.False(billing.controlBuy);
        var finish = uiRoot.GetComponentInChildren<GUIWdPurchaseFinishController>();
        Assert.Equal("small_pack", finish.spIcon.spriteName);
    }

    [Fact]
    public void AStorePurchaseCancelledGivesNothingAndLetsBuyAgain()
    {
        Scene();
        var button = StoreButton(new GameObject("CreditStore"), "SmallPack");
        button.creditStore = CreditStore.SMALL_PACK;
        Frames(0.1f);

        button.Buy();
        Assert.True(billing.controlBuy);
        Frames(0.1f);

        Assert.Equal(0, billing.GetBalance(CurrencyType.HARD_CURRENCY));
        Assert.False(billing.HasBuyAnyMarketItem);
        Assert.False(billing.controlBuy);
        Assert.Null(uiRoot.GetComponentInChildren<GUIWdPurchaseFinishController>());
    }

    [Fact]
    public void WhenTheTimedOfferEndsItsBundleGoesAndAfterTheWaitAnotherOneComes()
    {
        Scene();
        GUIPnCarProgress panel;
        Car(out panel);
        new GameObject("LocalNotificationsManager").AddComponent<LocalNotificationsManager>();
        new GameObject("ManagerCarDiscountOffer").AddComponent<ManagerCarDiscountOffer>();
        new GameObject("ManagerBundle").AddComponent<ManagerBundle>();
        var chrono = new GameObject("IAPChronometer").AddComponent<IAPChronometer>();
        Frames(0.1f);
        Assert.Equal("com.dratavio.cars.starter", ManagerBundle.instance.currentBundle.id);
        Assert.True(ManagerCarDiscountOffer.instance.isCarOfferAvailable);

        // ManagerTime reparte así el tiempo que pasa
        chrono.AddTime(chrono.timeOffer);
        Assert.Null(ManagerBundle.instance.currentBundle);
        Assert.False(ManagerCarDiscountOffer.instance.isCarOfferAvailable);
        chrono.AddTime(chrono.timeWaiting - 1);
        Assert.Null(ManagerBundle.instance.currentBundle);

        chrono.AddTime(1);
        // El coche 2 aún se puede mejorar: sale el bundle de sus planos, y vuelven sus ofertas
        Assert.Equal("com.dratavio.cars.bundle1", ManagerBundle.instance.currentBundle.id);
        Assert.False(ManagerBundle.instance.data.isStarterPack);
        Assert.True(ManagerCarDiscountOffer.instance.isCarOfferAvailable);
        Assert.Equal(chrono.timeOffer, chrono.chronoController.data.timeLeft);
    }

    [Fact]
    public void TheBalanceIsKeptAfterRestarting()
    {
        Scene();
        billing.Give(CurrencyType.HARD_CURRENCY, 700);
        billing.Give(CurrencyType.TICKET_CURRENCY, 2);
        AutoSave.LaunchAutoSave();
        Restart();

        Scene();
        Assert.Equal(700, billing.GetBalance(CurrencyType.HARD_CURRENCY));
        Assert.Equal(7, billing.GetBalance(CurrencyType.TICKET_CURRENCY));
    }
}
