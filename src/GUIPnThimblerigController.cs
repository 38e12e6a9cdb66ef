/*
 * Runs a prize-card pick panel for a challenge. On enable it subscribes to the card pick event and
 * loads the challenge's prizes into thimblerigController and the card widgets, then enables
 * picking after a 4-second shuffle. Each pick flips the chosen card, records the first prize as
 * prize1 and any later one as prize2Reroll, grants it and shows the buttons. Continue closes the
 * panel, possibly after an ad. OnDisable reports the prizes to analytics, resumes the level-up or
 * pause flow and re-enables car physics.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GUIPnThimblerigController: MonoBehaviour {
	[Header("UI Elementos")]
	public UIWidget wdPlay;
	public UIWidget wdButtons;
	
	[Header("Thimblerig Elementos")]
	public GUIWdThimblerigItem[] prizesWidgets;
	public ThimblerigController thimblerigController;
	
	/// <summary>
	/// Gates picks. It is false while loading, during the shuffle and after each pick. It becomes
	/// true after the shuffle and when GUIWdThimblerigItem's reroll callback sets it before raising
	/// the pick event.
	/// </summary>
	[HideInInspector]
	public bool canPlay = false;
	
	/// <summary>
	/// Position of the card picked last. It selects the widget that shows the drawn prize and the
	/// cards that get a reroll face.
	/// </summary>
	private int lastPosition;
    private List<Prize> prizes;
    /// <summary>
    /// The first pick fills prize1. Every later pick overwrites prize2Reroll. Both are read only
    /// for analytics in OnDisable.
    /// </summary>
    private Prize prize1;
    private Prize prize2Reroll;

    private static GUIPnThimblerigController _instance;
    /// <summary>
    /// Looked up with FindObjectOfType on the first access while unset, then cached.
    /// </summary>
    public static GUIPnThimblerigController instance{
        get{ 
			if (_instance == null) {
				_instance = FindObjectOfType<GUIPnThimblerigController>();
			}
			return _instance;
		}
    }
	/// <summary>
	/// Whether the reroll face is offered. It is read once on enable and cleared after the first
	/// pick, so only the first pick can reveal it.
	/// </summary>
	private bool secondCard;
	
	void OnEnable(){
		GUIWdThimblerigItem.OnThimblerigItemPicked += ElegirPremio;
		secondCard = Singleton<ManagerAds>.instance.CanWathcVideoReward(false);
		LoadThimblerig();
		Singleton<GUIAudioController>.instance.effectsAudioController.muteCarEffects();
		// Freezes the car's physics while the panel is open; OnDisable sets isKinematic back to
		// false.
		Singleton<ManagerCarLoader>.instance.selectedCarStatus.carRigidbody.isKinematic = true;
	}
	
	void OnDisable(){
		GUIWdThimblerigItem.OnThimblerigItemPicked -= ElegirPremio;
		// Analytics run only after a pick. They read prizes[0] to prizes[2], so the loaded list
		// must hold at least three prizes.
		if (Singleton<ManagerAnalitycs>.instance != null && prize1 != null) {
            Singleton<ManagerAnalitycs>.instance.ChallengeClaimReward(
                UtilRewards.GetStringByRoulettePrize(prize1),
                prize1.amount,
                prize2Reroll != null ? UtilRewards.GetStringByRoulettePrize(prize2Reroll) : "NONE",
                prize2Reroll != null ? prize2Reroll.amount : -1,
                UtilRewards.GetStringByRoulettePrize(prizes[0]),
                prizes[0].amount,
                UtilRewards.GetStringByRoulettePrize(prizes[1]),
                prizes[1].amount,
                UtilRewards.GetStringByRoulettePrize(prizes[2]),
                prizes[2].amount
            );
        }
        // A pending level-up wins: the flag is cleared and the level-up panel is shown instead of
        // ending the pause.
        if (Scene2GameLogic.instance != null && Scene2GameLogic.instance.isLevelUp)
        {
            Scene2GameLogic.instance.isLevelUp = false;
            NGUITools.SetActive(Scene2GameLogic.instance.pnLevelUp.gameObject, true);
        }
        else if (Scene2GameLogic.instance != null)       
            Scene2GameLogic.instance.EndPause();
        if (Singleton<ManagerCarLoader>.instance != null) {
			Singleton<ManagerCarLoader>.instance.selectedCarStatus.carRigidbody.isKinematic = false;
		}
	}
	
	private void LoadThimblerig(){
		// With no current challenge, a warning is logged and the challenge for the chronometer
		// manager's first challenge id is used.
		if (Scene2GameLogic.instance != null && ChallengeEntryPointController.instance.challengeInfo != null)
		{
			StartCoroutine(LoadCoroutine(ChallengeEntryPointController.instance.challengeInfo));
		}
		else
		{
			Logger.LogWarning("SE ESTA PROBANDO EL THIMBLERIG SIN UN CHALLENGE");
			ChallengeInfo ch = Singleton<ManagerChallenge>.instance.FindChallengeInfoInstance(Singleton<ManagerChallengeChronometer>.instance.managerData.challengeIds[0]);
			StartCoroutine(LoadCoroutine(ch));
		}
	}

    private IEnumerator LoadCoroutine(ChallengeInfo challenge)
    {        
        // Both widgets are hidden and picking is blocked so nothing can be chosen during the
        // shuffle.
        canPlay = false;
        wdButtons.gameObject.SetActive(false);
        wdPlay.gameObject.SetActive(false);
        
        prizes = challenge.slotsThimblerig.GetRoulettePrizeList();
        thimblerigController.Initialice(prizes.ToArray());
        challenge.ReloadSlotsOnWin();

        // Widget i shows prize i face up before the shuffle, so prizesWidgets needs at least
        // prizes.Count entries.
        for (int i = 0; i < prizes.Count; i++)
        {
            UpdateCardInfo(prizes[i], prizesWidgets[i]);
        }

        foreach(GUIWdThimblerigItem item in prizesWidgets)
        {
            item.InitMovementCoroutine();
        }
        
        // Covers the card timeline in initMovementCoroutine: 0.2+0.4+2+0.5+0.4+0.2+0.2 = 3.9 s
        // until the colliders turn on, so picking opens just after that.
        yield return new WaitForSeconds(4f);
        wdPlay.gameObject.SetActive(true);
        canPlay = true;
    }

    private void ElegirPremio (int position)
	{
		// Picks that arrive during the shuffle or after a pick are ignored.
		if(canPlay){
			lastPosition = position;
			OpenCard();
		}
	}

    private void OpenCard()
    {
        canPlay = false;
        // The prize comes from thimblerigController, not from the card's position. The picked
        // widget is redrawn with it before flipping, so any card shows the drawn prize.
        Prize prize = thimblerigController.ElegirPremio();
        if (this.prize1 == null) this.prize1 = prize;
        else this.prize2Reroll = prize;
        GUIWdThimblerigItem item = prizesWidgets[lastPosition];
        UpdateCardInfo(prize, item);
        item.OpenThimblerigBox();
        // Give runs on every accepted pick, including a reroll pick.
        prize.Give();
        NGUITools.SetActive(wdButtons.gameObject, true);
        NGUITools.SetActive(wdPlay.gameObject, false);
        // The other cards show their turn-up face only while secondCard is true. After the reroll
        // pick secondCard is already false, so those faces are hidden.
        foreach (GUIWdThimblerigItem item2 in prizesWidgets)
        {
            if (item2.position != lastPosition)
            {
                NGUITools.SetActive(item2.wdTurnUp.gameObject, secondCard);
            }
        }
		secondCard = false;
    }

    public void Continue()
	{
		// A remote configuration flag decides whether an ad preview runs first with _CloseCallback
		// as its callback, or the panel closes at once.
		if (Singleton<RemoteConfiguration>.instance.adplacementChallengeScorePanel){
            Singleton<ManagerAdsChronometer>.instance.LoadAdsPreviewForActions(_CloseCallback);
        }else{
            _CloseCallback();
        }
    }

    private void _CloseCallback()
    {
        Singleton<ManagerThimblerig>.instance.CloseThimblerig();
        GUI_ChallengeController.instance.pnChallengeWin.gameObject.SetActive(true);
    }


    /// <summary>
    /// Hides all three prize widgets, then shows the one matching prizeType and colours the frame.
    /// Any other type leaves all three hidden. Both ticket types share one widget: TICKETS_X with
    /// amount 3 shows "X3", and TICKETS_REFILL shows localized text.
    /// </summary>
    private void UpdateCardInfo(Prize prize, GUIWdThimblerigItem item)
    {
		NGUITools.SetActive(item.wdBlueprintPrize.gameObject, false);
        NGUITools.SetActive(item.wdGoldPrize.gameObject, false);
        NGUITools.SetActive(item.wdTicketsPrize.gameObject, false);
        switch (prize.prizeType)
        {
            case RoulettePrizeType.BLUE_PRINT:
                NGUITools.SetActive(item.wdBlueprintPrize.gameObject, true);
                item.spFrameWin.color = Singleton<GUIUtils>.instance.blueprintAmount;
                item.spCarIcon.spriteName =  Singleton<GUIUtils>.instance.GetBluePrintFromCurrencyType(prize.currencyType);
                break;
            case RoulettePrizeType.HARD_CURRENCY:
                NGUITools.SetActive(item.wdGoldPrize.gameObject, true);
                item.spFrameWin.color = Singleton<GUIUtils>.instance.BulleyeGold;
				// Formatted with "N0" in the GUIUtils culture: group separators and no decimals.
				item.lbGoldAmount.text = prize.amount.ToString("N0", Singleton<GUIUtils>.instance.ci);
				// The icon and frame sprites are both looked up with prize.id.
				item.spGold.spriteName = Singleton<GUIUtils>.instance.GetGoldIconFromGoldAmount(prize.id).spIconName;
				item.spGoldFrame.spriteName = Singleton<GUIUtils>.instance.GetGoldIconFromGoldAmount(prize.id).spFrameName;
				break;
            case RoulettePrizeType.TICKETS_X:
                NGUITools.SetActive(item.wdTicketsPrize.gameObject, true);
                item.spFrameWin.color = Singleton<GUIUtils>.instance.MisionVerdeMuyBorde;
                item.lbTicketsAmount.text = "X" + prize.amount;
                break;
			case RoulettePrizeType.TICKETS_REFILL:
				NGUITools.SetActive(item.wdTicketsPrize.gameObject, true);
				item.spFrameWin.color = Singleton<GUIUtils>.instance.MisionVerdeMuyBorde;
				item.lbTicketsAmount.text = Localization.Get("tickets_refill");
				break;
        }
    }
}
