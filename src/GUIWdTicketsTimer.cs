/*
 * Tickets refill popup. While enabled, it disables the back button, flags the map GUI as opened
 * and listens for balance changes. It shows the ticket balance against the cap, the refill price,
 * the tickets chrono time left and one of two status widgets. Buying the refill through the ticket
 * virtual market item gives all tickets and redraws. Continue hands control to the current scene's
 * game controller when one exists.
 */
using UnityEngine;
using System;

public class GUIWdTicketsTimer : MonoBehaviour {

    public UILabel lbCrono;
    public UILabel lbTicketsAmount;
    public UILabel lbTicketsPrice;


    public UIWidget wdCrono;
    public UILabel lbCount;
    public UIWidget wdRefillButton;
    public UIWidget wdNotEnoughtTickets;
    public UIWidget wdTicketsPurchased;
    public GUIControllerGame guiControllerGame;

    /// <summary>
    /// Looked up in OnEnable before UpdateGUI, which reads its price fields.
    /// </summary>
    VirtualMarket virtualMarket;

    void OnDisable () {
        BillingEvents.OnCurrencyBalanceChanged -= OnCurrencyBalanceChanged;

        if(Singleton<BackButton>.instance != null){
            Singleton<BackButton>.instance.enabled = true;
        }

        GUIPnMapController.guiOpened = false;

    }

    void OnEnable () {
        BillingEvents.OnCurrencyBalanceChanged += OnCurrencyBalanceChanged;

        Singleton<GUIAudioController>.instance.PlayAudioClip(GUIAudioClip.buyAlter);

        // Re-enabled in OnDisable, so the back button cannot act while this popup is open.
        Singleton<BackButton>.instance.enabled = false;
        virtualMarket = Singleton<ManagerBilling>.instance.GetVirtualItemByCreditStore(CreditStore.TICKET);
        UpdateGUI();
        GUIPnMapController.guiOpened = true;
        // El popup es un prefab: el control del juego es el de la escena en la que se abre (ninguno en el menú)
        guiControllerGame = GUIControllerGame.instance;
    }

    void UpdateGUI () {
        int ticketsAmount = Singleton<ManagerBilling>.instance.GetBalance(CurrencyType.TICKET_CURRENCY);
        lbTicketsAmount.text = ticketsAmount + "/" + Singleton<ManagerTickets>.instance.MAX_ITEMS_SAVED;
        lbTicketsPrice.text = virtualMarket.purchaseType.amount + " " + virtualMarket.purchaseType.currencyCode;
        // Exactly one status widget shows: 3 of 5 shows the not-enough widget, and 5 of 5 shows
        // the purchased widget.
        NGUITools.SetActive(wdNotEnoughtTickets.gameObject, ticketsAmount < Singleton<ManagerTickets>.instance.MAX_ITEMS_SAVED);
        NGUITools.SetActive(wdTicketsPurchased.gameObject, ticketsAmount >= Singleton<ManagerTickets>.instance.MAX_ITEMS_SAVED);
    }

    public void Continue () {
        if (guiControllerGame != null)
            guiControllerGame.OnClosePause();
    }

    void Update () {
        lbCrono.text = Converter.SecondsToHhMmSs(Singleton<ManagerTickets>.instance.chronoTickets.data.timeLeft, false);
    }

    void OnCurrencyBalanceChanged () {
        UpdateGUI();
    }

    void OnCurrencyBalanceChanged (CurrencyType currencyType) {
        UpdateGUI();
    }

    public void RefillTickets () {
        // Tags the purchase source for analytics attribution before buying.
        Singleton<ManagerBilling>.instance.billingStoreListener.atributionPurchaseType = Analitycs_PURCHASE_ATTRIBUTION_TYPE.TICKETS_POPUP;
        virtualMarket.Buy(BuyRefillTickets);
    }

    void BuyRefillTickets () {
        Singleton<ManagerTickets>.instance.GiveAll();
        UpdateGUI();
    }
}
