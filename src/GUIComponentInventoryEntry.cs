/*
 * Shows the player's balance in one currency in a label. It reads the balance when enabled and
 * reads it again whenever billing gives currency of that same type.
 */
using UnityEngine;

public class GUIComponentInventoryEntry : MonoBehaviour 
{
	public CurrencyType currencyType;

	// GUI References
	[Header("GUI References")]
	public UILabel lbCurrencyAmount;
	
	void OnEnable()
	{
        // Subscribing here and unsubscribing in OnDisable means disabled entries don't refresh,
        // and the static event stops referencing this component.
        ManagerBilling.OnGiveCurrency += OnGiveCurrency;
		UpdateEntry();
	}

    void OnDisable()
    {
        ManagerBilling.OnGiveCurrency -= OnGiveCurrency; 
    }

	public void UpdateEntry()
	{
		this.lbCurrencyAmount.text = Singleton<ManagerBilling>.instance.GetBalance (this.currencyType).ToString ();
	}

    void OnGiveCurrency(CurrencyType currencyType)
    {
        if (currencyType == this.currencyType)
            UpdateEntry();
    }
}
