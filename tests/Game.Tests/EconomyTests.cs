using UnityEngine;
using UnityEngine.SceneManagement;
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

    // Un prefab: fuera de la escena activa, solo se instancia
    static GameObject Prefab(string name)
    {
        var holder = new GameObject("Prefabs");
        holder.SetActive(false);
        var go = new GameObject(name);
        go.transform.SetParent(holder.transform);
        return go;
    }

    static T Child<T>(GameObject parent, string name) where T : Component
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent.transform);
        return go.AddComponent<T>();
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
    public void TheCoinsWidgetCountsUpToTheNewBalance()
    {
        Scene();
        var widget = new GameObject("WdCoins");
        widget.SetActive(false);
        var coins = widget.AddComponent<GUIWdCurrency>();
        coins.currencyType = CurrencyType.HARD_CURRENCY;
        coins.lbAmount = Child<UILabel>(widget, "Amount");
        widget.SetActive(true);
        int before = billing.GetBalance(CurrencyType.HARD_CURRENCY);
        string Shown(int amount) { return amount.ToString("N0", Singleton<GUIUtils>.instance.ci); }
        Assert.Equal(Shown(before), coins.lbAmount.text);

        billing.Give(CurrencyType.HARD_CURRENCY, 2500);
        Frames(0.5f);
        Assert.NotEqual(Shown(before + 2500), coins.lbAmount.text);
        Frames(1f);

        Assert.Equal(Shown(before + 2500), coins.lbAmount.text);
    }

    [Fact]
    public void UpgradingACarPaysTheLevelPriceOfTheDataInCoinsAndBlueprints()
    {
        Scene();
        GUIPnCarProgress panel;
        CarInfo car = Car(out panel);
        car.Unlock();
        billing.Give(CurrencyType.HARD_CURRENCY, 1500);
        billing.Give(CurrencyType.BLUE_PRINT_2, 8);

        panel.UpdateInfo(car);
        Assert.Equal("1000", panel.lbPriceSC.text);
        Assert.Equal("5", panel.lbPriceSCBluePrint.text);
        panel.IncreaseCarLevel();
        Frames(0.1f);

        Assert.Equal(2, car.carProgress.level);
        Assert.Equal("2/4", panel.lbAmount.text);
        Assert.Equal(500, billing.GetBalance(CurrencyType.HARD_CURRENCY));
        Assert.Equal(3, billing.GetBalance(CurrencyType.BLUE_PRINT_2));
        // El siguiente nivel cuesta lo del rango 3
        Assert.Equal("2000", panel.lbPriceSC.text);
    }

    [Fact]
    public void UpgradingWithTooFewCoinsShowsTheNotEnoughPanelWithPacksThatCoverTheRest()
    {
        Scene();
        GUIPnCarProgress panel;
        CarInfo car = Car(out panel);
        car.Unlock();
        billing.Give(CurrencyType.HARD_CURRENCY, 300);
        billing.Give(CurrencyType.BLUE_PRINT_2, 8);

        panel.UpdateInfo(car);
        panel.IncreaseCarLevel();
        Frames(0.1f);

        Assert.Equal(1, car.carProgress.level);
        Assert.Equal(300, billing.GetBalance(CurrencyType.HARD_CURRENCY));
        Assert.Equal(8, billing.GetBalance(CurrencyType.BLUE_PRINT_2));
        var notify = uiRoot.GetComponentInChildren<GUIWdNotifyHC>();
        Assert.NotNull(notify);
        Assert.Equal(string.Format(Localization.Get("shop_not_enough_sc"), 1000), notify.lblAmountNeeded.text);
        // Faltan 700: el pack pequeño (1200 en la tabla) es el primero que llega, y el mediano al lado
        Assert.Equal(CreditStore.SMALL_PACK, notify.guiWdCreditStoreButton1.creditStore);
        Assert.Equal(CreditStore.MEDIUM_PACK, notify.guiWdCreditStoreButton2.creditStore);
        Assert.Equal(1200.ToString("N0", GUIUtils.instance.ci), notify.guiWdCreditStoreButton1.lbAmount.text);
        Assert.Equal(3500.ToString("N0", GUIUtils.instance.ci), notify.guiWdCreditStoreButton2.lbAmount.text);
    }

    [Fact]
    public void TooFewBlueprintsStopsTheUpgradeWithoutTakingTheCoins()
    {
        Scene();
        var pnBlueprints = Prefab("PnNotEnoughtBlutprints");
        billing.pnNotEnoughtBlutprints = pnBlueprints;
        GUIPnCarProgress panel;
        CarInfo car = Car(out panel);
        car.Unlock();
        billing.Give(CurrencyType.HARD_CURRENCY, 1500);
        billing.Give(CurrencyType.BLUE_PRINT_2, 4);

        panel.UpdateInfo(car);
        panel.IncreaseCarLevel();
        Frames(0.1f);

        Assert.Equal(1, car.carProgress.level);
        Assert.Equal(1500, billing.GetBalance(CurrencyType.HARD_CURRENCY));
        Assert.Equal(4, billing.GetBalance(CurrencyType.BLUE_PRINT_2));
        Assert.Null(uiRoot.GetComponentInChildren<GUIWdNotifyHC>());
        Assert.Equal(1, uiRoot.transform.childCount);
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
