/*
 * Shows one currency's balance in a label and keeps it current by listening to billing
 * balance-change events while enabled. Ticket currency is shown as balance over the ticket cap,
 * with an optional fill sprite. Other currencies are formatted with thousands separators through
 * the GUI culture. A rise is animated from the last shown amount, while a drop is written at once.
 * A hard currency rise can also play the assigned audio clip.
 */
using UnityEngine;

public class GUIWdCurrency : MonoBehaviour {

    public CurrencyType currencyType;

    [Header("GUI References")]
    public UILabel lbAmount;
    public UISprite spFill;


    public GUIAudioClip guiAudioClip;

    /// <summary>
    /// Last balance shown; it decides between animating up and jumping down.
    /// </summary>
    int lastAmount;

	void OnEnable () {
        BillingEvents.OnCurrencyBalanceChanged += OnCurrencyBalanceChanged;

        if(currencyType == CurrencyType.TICKET_CURRENCY){
            UpdateTickets();
        }else{
            lastAmount = Singleton<ManagerBilling>.instance.GetBalance(currencyType);
            lbAmount.text = lastAmount.ToString("N0", Singleton<GUIUtils>.instance.ci);
        }
    }

    void OnDisable () {
        BillingEvents.OnCurrencyBalanceChanged -= OnCurrencyBalanceChanged;
    }

    public void UpdateGUI () {
        if(currencyType == CurrencyType.TICKET_CURRENCY){
            UpdateTickets();
        }else{
            // A drop is written at once. An equal or larger balance goes to the animated effect
            // with its difference: moving from 100 to 150 passes start 100 and delta 50.
            if(lastAmount > Singleton<ManagerBilling>.instance.GetBalance(currencyType)){
                lbAmount.text = Singleton<ManagerBilling>.instance.GetBalance(currencyType).ToString("N0",
                        Singleton<GUIUtils>.instance.ci);
            }else{
                Singleton<GUIUtils>.instance.ChangeCurrencyEffect(lbAmount, lastAmount
                    , Singleton<ManagerBilling>.instance.GetBalance(currencyType) - lastAmount
                    , string.Empty, string.Empty, 1f);
            }

            lastAmount = Singleton<ManagerBilling>.instance.GetBalance(currencyType);
        }
    }

    void OnCurrencyBalanceChanged (CurrencyType currencyType) {
        // The parameter hides the field, so this tests the event's currency, not the widget's own
        // type. UpdateGUI runs for every event whatever its currency.
        if(currencyType == CurrencyType.HARD_CURRENCY && lastAmount <= Singleton<ManagerBilling>.instance.GetBalance(currencyType)) {
            if (guiAudioClip != GUIAudioClip.none) {
                Singleton<GUIAudioController>.instance.PlayAudioClip(guiAudioClip);
            }
        }
        UpdateGUI();
    }

    void UpdateTickets () {
        lbAmount.text = Singleton<ManagerBilling>.instance.GetBalance(currencyType) + "/" + Singleton<ManagerTickets>.instance.MAX_ITEMS_SAVED;
        if(spFill){
            // Fill ratio: 3 tickets with a cap of 5 gives 0.6.
            spFill.fillAmount = (float)Singleton<ManagerBilling>.instance.GetBalance(currencyType) / (float)Singleton<ManagerTickets>.instance.MAX_ITEMS_SAVED;
        }
    }
}
