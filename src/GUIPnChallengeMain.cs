/*
 * Daily challenge panel: lists the current challenges, shows ticket state, and shows the reset and
 * ticket timers. On enable it subscribes to balance, challenge-reload and ticket events and caches
 * the ticket market item, then redraws tickets and challenges at once; OnDisable unsubscribes.
 * OnChallengesAvailableReload pairs each challenge id with the car id and row widget at the same
 * index. Refilling tickets buys through the cached market item and redraws when the purchase
 * callback runs.
 */
using UnityEngine;

public class GUIPnChallengeMain : MonoBehaviour 
{
	[Header("Tickets")]
    public UIWidget wdAllTickets;
    public UILabel lbTicketsCrono;
    public UILabel lbTicketsAmount;
    public UILabel lbTicketsPrice;
    public UIWidget wdTicketsCrono;
	public UIWidget wdBuyTicketsButton;
	public UILabel lbFreeTicketsTitle;

    public GUIWdChallengeMain[] challengesArray;
    public ChallengeInfo[] elementos;
    public GUIWdChallengePanelInfo guiWdChallengePanelInfo;
    public GUIWdCongratulationsChallengesCompleted wdCongratulations;

    public UILabel lbChallengeResetCrono;

	VirtualMarket virtualMarket;

	void OnEnable()
	{
		BillingEvents.OnCurrencyBalanceChanged += OnCurrencyBalanceChanged;

		ManagerChallengeChronometer.OnChallengesAvailableReload += OnChallengesAvailableReload;
        ManagerTickets.OnTicketsAvaliable += UpdateGUI;

		// virtualMarket must be set before UpdateGUI, which reads its price and currency code.
		virtualMarket = Singleton<ManagerBilling> .instance.GetVirtualItemByCreditStore(CreditStore.TICKET);
        UpdateGUI();
        OnChallengesAvailableReload();
    }

    void OnDisable()
    {
		BillingEvents.OnCurrencyBalanceChanged -= OnCurrencyBalanceChanged;

		ManagerChallengeChronometer.OnChallengesAvailableReload -= OnChallengesAvailableReload;
		ManagerTickets.OnTicketsAvaliable -= UpdateGUI;
    }



	void OnCurrencyBalanceChanged(CurrencyType currencyType)
	{
		UpdateGUI();
	}

    void Update()
    {
		// Without internet, both timers show a placeholder instead of counting down.
		if (Singleton<ManagerTime> .instance.isInternetAvailable) {
			lbChallengeResetCrono.text = Converter.SecondsToHhMmSs (Singleton<ManagerChallengeChronometer>.instance.chronoController.data.timeLeft, false);
			lbTicketsCrono.text = Converter.SecondsToHhMmSs (Singleton<ManagerTickets>.instance.chronoTickets.data.timeLeft, false);
		} else {
			lbChallengeResetCrono.text = lbTicketsCrono.text = "--:--:--";
		}
    }
    
    void OnChallengesAvailableReload()
	{
		int[] carIds = Singleton<ManagerChallengeChronometer> .instance.managerData.carIds;

		// The array is sized by the challenge id count, so carIds and challengesArray must have at
		// least that many entries.
		elementos = new ChallengeInfo[Singleton<ManagerChallengeChronometer>.instance.managerData.challengeIds.Length];
		for(int x =0; x <elementos.Length;x++)
		{
			elementos[x] = Singleton<ManagerChallenge>.instance.FindChallengeInfoInstance(Singleton<ManagerChallengeChronometer>.instance.managerData.challengeIds[x]);
		}

		for(int i = 0; i< elementos.Length;i++)
		{
            GUIWdChallengeMain wdChallengeMainInfo = challengesArray[i];
			// Rows get 1-based indices, and row 1 selects itself. After the loop, the
			// congratulations widget shows only when every challenge is completed; with zero
			// challenges Array.TrueForAll returns true, so it shows then as well.
			wdChallengeMainInfo.UpdateElementInfo (i+1, elementos[i], carIds[i],this);
        }
        // Todos los retos del día completados
        NGUITools.SetActive(wdCongratulations.gameObject, System.Array.TrueForAll(elementos, e => e.completed));

	}
    
	public void RefillTickets(){
		// The purchase attribution is set before buying so that this purchase is tagged as a
		// challenge ticket refill.
		Singleton<ManagerBilling>.instance.billingStoreListener.atributionPurchaseType = Analitycs_PURCHASE_ATTRIBUTION_TYPE.TICKETS_CHALLENGE;
		virtualMarket.Buy(BuyRefillTickets);
	}

    void BuyRefillTickets()
    {
        Singleton<ManagerPopUps> .instance.LaunchTicketTimer();
        UpdateGUI();
    }

    void UpdateGUI()
    {
        int tickets = Singleton<ManagerBilling>.instance.GetBalance(CurrencyType.TICKET_CURRENCY);
        // For example, 3 tickets with a maximum of 5 shows "3/5" along with the timer, buy button
        // and free-tickets title. At 5 or more, only the all-tickets widget shows.
        lbTicketsAmount.text = tickets+"/"+Singleton<ManagerTickets>.instance.MAX_ITEMS_SAVED;
        lbTicketsPrice.text = virtualMarket.purchaseType.amount  + " " + virtualMarket.purchaseType.currencyCode;
        // Each of these widgets is optional, and unassigned ones are skipped through Unity's
        // object-to-bool check.
        if (wdTicketsCrono)
        {
			NGUITools.SetActive(wdTicketsCrono.gameObject, tickets <Singleton<ManagerTickets>.instance.MAX_ITEMS_SAVED);
        }
        if(wdBuyTicketsButton)
        {
			NGUITools.SetActive(wdBuyTicketsButton.gameObject, tickets <Singleton<ManagerTickets>.instance.MAX_ITEMS_SAVED );
        }
        if (lbFreeTicketsTitle)
        {
			NGUITools.SetActive(lbFreeTicketsTitle.gameObject, tickets <Singleton<ManagerTickets>.instance.MAX_ITEMS_SAVED);
        }
        if (wdAllTickets)
        {
			NGUITools.SetActive(wdAllTickets.gameObject, tickets >= Singleton<ManagerTickets>.instance.MAX_ITEMS_SAVED);
        }
    }
}
