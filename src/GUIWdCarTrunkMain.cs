/*
 * Drives the car trunk panel. For the current car it shows one of three widgets (locked, cooldown
 * timer or progress), fills a bar with the trunk's amount over its size, and pays out hard
 * currency on a claim. OnEnable subscribes to trunk-ready and level-up events, reads the badge
 * conversion factor and calls UpdateInfo, which the garage manager also calls when the shown car
 * changes. Claim pays amount times the factor at once. ClaimX2 waits for a rewarded video, then
 * pays double after a short delay, with a flag blocking further claims until the refresh coroutine
 * clears it.
 */
using UnityEngine;
using System.Collections;

public class GUIWdCarTrunkMain : MonoBehaviour
{
	//
	// Components 
	//

	[Header("Widgets")]
	public UIWidget wdProgress;
	public UIWidget wdCarLocked;
	public UIWidget wdTimer;
	public UIWidget wdClaimsButtonInAmount;
	public UIWidget wdClaimsX2Button;
	public UIWidget wdClaimsButton;
	
	[Header("UI References")]
	public UILabel lbTimeLeft;
	public UILabel lbAmount;
	public UILabel lbSizeCarUnlocked;
	public UILabel lbClaimRewardAmount;
	
	[Header("ProgressBar")]
	public UISprite fillBar;

	// TUTORIAL
	[Header("TUTORIAL")]
	/// <summary>
	/// The tutorial.
	/// </summary>
	public UIPanel pnParent;

	//
	// Fields 
	//

    private float conversionFactor;
	
	/// <summary>
	/// The car whose trunk is shown; it survives disable and re-enable, and is replaced by
	/// UpdateInfo or a level-up event.
	/// </summary>
	private CarInfo currentCarInfo;
	
	/// <summary>
	/// Trunk size, used as the bar's denominator and as the total in the amount label.
	/// </summary>
	private int lastAmount;
	
	/// <summary>
	/// Last fill fraction, the start point for the next animated fill.
	/// </summary>
	private float lastAmountFillBar;

	// AUX
	private bool flagButtonClaimActionDoing;

	//
	// Methods 
	//

	#region Implemented MonoBehaviour

	void OnEnable()
	{
		// Each subscription here is removed in OnDisable, so a disabled panel receives no events.
		CarTrunkChronometer.OnCarTrunkAvailable += ShowProgress;
		CarProgressController.OnCarProgressLevelUp += OnCarProgressLevelUp;

		if(pnParent){
			BackButton.instance.Clear();
		}

		conversionFactor = EconomyManager.instance.carDAO.GetConversionFactorBadgesSC();
		// Falls back to the selected car only when no car has been set yet.
		if(!currentCarInfo){
			currentCarInfo = ManagerCarLoader.instance.selectedCarInfo;
		}

		UpdateInfo(currentCarInfo);
	}

	void OnDisable()
	{
		CarTrunkChronometer.OnCarTrunkAvailable -= ShowProgress;
		CarProgressController.OnCarProgressLevelUp -= OnCarProgressLevelUp;
	}

	public void UpdateInfo(CarInfo carInfo)
	{
		// If other car trunk
		currentCarInfo = carInfo;
		
		CarTrunk carTrunk = currentCarInfo.carTrunkChronometer.trunk;
		
		// Initial values
		lastAmount = carTrunk.size;
		// Example: amount 30 and size 120 give a fill of 0.25.
		lastAmountFillBar = (float)currentCarInfo.carTrunkChronometer.amount/(float)lastAmount;
		
		// Set values
		lbSizeCarUnlocked.text = lastAmount.ToString("N0",GUIUtils.instance.ci);
		lbAmount.text = currentCarInfo.carTrunkChronometer.amount.ToString("N0",GUIUtils.instance.ci) + "/" + lastAmount.ToString("N0",GUIUtils.instance.ci);
		
		fillBar.fillAmount = lastAmountFillBar;
		// Stops the reward label pulse; UpdateAfterClaim turns it on briefly before it calls back
		// here.
		lbClaimRewardAmount.GetComponent<TweenScale>().enabled = false;
		
		// Update panels
		if(!currentCarInfo.IsUnlock())
		{
			// A locked car shows only the locked widget, whatever its trunk holds.
			ShowCarlocked();
		}
		else
		{
			// On trunk cooldown
			if(currentCarInfo.carTrunkChronometer.timeLeft > 0)
			{
				// A timeLeft above zero means cooldown; zero or less falls through to progress.
				ShowTimer();
			}
			else
			{
				ShowProgress(currentCarInfo);
			}
		}
	}

	/// <summary>
	/// Refreshes the countdown each frame for unlocked cars, showing dashes when the time manager
	/// reports no internet; the time is read from the globally selected car, not currentCarInfo.
	/// </summary>
	void Update()
	{
		// If not unlock
		if(currentCarInfo == null || !currentCarInfo.IsUnlock()){
			return;
		}
		
		// Actualizamos el contador de tiempo
		if(!ManagerTime.instance.isInternetAvailable){
			lbTimeLeft.text = "--:--:--";
		}
		else{
			lbTimeLeft.text = Converter.SecondsToHhMmSs(ManagerCarLoader.instance.selectedCarInfo.carTrunkChronometer.timeLeft, false);
		}
	}
	
	/// <summary>
	/// Runs for any car that levels up: it takes that car as current and animates the bar from the
	/// last fraction by the difference, e.g. from 0.25 to 0.5 the change is 0.25, with duration
	/// argument 2.
	/// </summary>
	private void OnCarProgressLevelUp(CarInfo carInfo)
	{
		currentCarInfo = carInfo;
		CarTrunk carTrunk = currentCarInfo.carTrunkChronometer.trunk;
		// Unlike UpdateInfo, this label uses plain ToString without the N0 format.
		lbAmount.text = currentCarInfo.carTrunkChronometer.amount + "/" + carInfo.carTrunkChronometer.trunk.size;
		
		GUIUtils.instance.ChangeFillEffect(fillBar,
		                          lastAmountFillBar,
		                          ((float)currentCarInfo.carTrunkChronometer.amount/(float)carTrunk.size) - lastAmountFillBar,
		                          2f);
		
		// Update data
		lastAmount = carTrunk.size;
		// Stored so that the next level-up animates from this fraction.
		lastAmountFillBar = (float)currentCarInfo.carTrunkChronometer.amount/(float)lastAmount;
	}
	#endregion

	#region Implemented GUIWdCarTrunkMain
	
	/// <summary>
	/// After each of the three Show methods exactly one of the locked, timer and progress widgets
	/// is active.
	/// </summary>
	private void ShowTimer()
	{
		NGUITools.SetActive(wdCarLocked.gameObject,false);
		NGUITools.SetActive(wdTimer.gameObject,true);
		NGUITools.SetActive(wdProgress.gameObject,false);
	}
	
	/// <summary>
	/// Shows the progress.
	/// Lo llama el cronómetro y el carInfo actual
	/// </summary>
	private void ShowProgress(CarInfo carInfo)
	{
		// If this panels is not belong to the current car selected do nothing
		if(carInfo.ID != currentCarInfo.ID){
			// The chronometer event fires for any car, so events for a car other than the one
			// shown are ignored.
			return;
		}
		
		NGUITools.SetActive(wdCarLocked.gameObject,false);
		NGUITools.SetActive(wdTimer.gameObject,false);
		NGUITools.SetActive(wdProgress.gameObject,true);
		
		// Example: factor 0.5 and amount 31 show 15, because the product is truncated by the int
		// cast.
		lbClaimRewardAmount.text = ((int)(conversionFactor * currentCarInfo.carTrunkChronometer.amount)).ToString("N0",GUIUtils.instance.ci);
		
		// Deactivate claim button if amount is 0
		NGUITools.SetActive(wdClaimsButtonInAmount.gameObject,false);
		// The in-amount widget is hidden first and only shown during an x2 claim; an empty trunk
		// also hides both claim buttons.
		if(currentCarInfo.carTrunkChronometer.amount == 0)
		{
			NGUITools.SetActive(wdClaimsX2Button.gameObject,false);
			NGUITools.SetActive(wdClaimsButton.gameObject,false);
		}
		else
		{
			NGUITools.SetActive(wdClaimsX2Button.gameObject,true);
			NGUITools.SetActive(wdClaimsButton.gameObject,true);
		}
	}
	
	private void ShowCarlocked()
	{
		NGUITools.SetActive(wdCarLocked.gameObject,true);
		NGUITools.SetActive(wdTimer.gameObject,false);
		NGUITools.SetActive(wdProgress.gameObject,false);
	}
	
	/// <summary>
	/// Claim this reward.
	/// </summary>
	public void Claim()
	{
		if(flagButtonClaimActionDoing){
			return;
		}
		
		// Fill fraction before claiming, passed to analytics.
		float lastFillBadges = (float)ManagerCarLoader.instance.selectedCarInfo.carTrunkChronometer.amount/(float)lastAmount;
		
		// Set flag
		flagButtonClaimActionDoing = true;
		
		// Start update timer
		StartCoroutine(UpdateAfterClaim(0.1f));
	
		// Claim from data
		currentCarInfo.carTrunkChronometer.Claim(new Price((int)(conversionFactor * currentCarInfo.carTrunkChronometer.amount), CurrencyType.HARD_CURRENCY));
	
		// Release flag
		flagButtonClaimActionDoing = false;
		
		//Analitycs
		CarInfo carInfo =  ManagerCarLoader.instance.selectedCarInfo;
		// The amount here is read after the claim call, not taken from the value that was paid.
		ManagerAnalitycs.instance.BadgesClaim(carInfo.ID,carInfo.carProgress.level, false, lastFillBadges, (int)(conversionFactor * ManagerCarLoader.instance.selectedCarInfo.carTrunkChronometer.amount));
	}
	
	public void ClaimX2()
	{
		if(flagButtonClaimActionDoing){
			return;
		}
		
		// _ClaimX2 is the callback handed to the rewarded-video loader, so nothing is paid here
		// directly.
		ManagerAds.instance.LoadVideoReward(_ClaimX2);
	}
	
	private void _ClaimX2()
	{
		float lastFillBadges = (float)ManagerCarLoader.instance.selectedCarInfo.carTrunkChronometer.amount/(float)lastAmount;
		
		// Set flag
		flagButtonClaimActionDoing = true;
		
		// UI Changes
		NGUITools.SetActive(wdClaimsX2Button.gameObject,false);
		NGUITools.SetActive(wdClaimsButtonInAmount.gameObject,true);
		
		// Animate Value
		int origin = (int)(conversionFactor * currentCarInfo.carTrunkChronometer.amount);
		// Example: factor 0.5 and amount 31 give origin 15 and target 31, since each product is
		// truncated separately.
		int target = (int)(conversionFactor * currentCarInfo.carTrunkChronometer.amount * 2);
		
		// Counts the label up from origin by target minus origin.
		GUIUtils.instance.ChangeCurrencyEffect(lbClaimRewardAmount,origin,target - origin,string.Empty,string.Empty,1f);
		
		// Start coroutines
		StartCoroutine(UpdateAfterClaim(.1f)); // Actualiza el hud
		// Payment reads the amount again after the delay, so it pays double whatever the trunk
		// holds at that moment.
		StartCoroutine(UpdateAfterClaimBilling(.1f)); // Da los gemas al jugador
		
		//Analitycs
		ManagerAnalitycs.instance.IncentivedVideoPlayed(Analitycs_INCENTIVE_VIDEO_TYPE.BADGES_X2,origin);
		
		//Analitycs
		CarInfo carInfo =  ManagerCarLoader.instance.selectedCarInfo;
		ManagerAnalitycs.instance.BadgesClaim(carInfo.ID,carInfo.carProgress.level, true, lastFillBadges,(int)(conversionFactor * ManagerCarLoader.instance.selectedCarInfo.carTrunkChronometer.amount));
	}
	
	private IEnumerator UpdateAfterClaim(float time)
	{
		// Waits the given time, pulses the reward label, waits 0.1 s more, then rebuilds the panel
		// and clears the claim flag.
		yield return new WaitForSeconds(time);
		
		lbClaimRewardAmount.GetComponent<TweenScale>().enabled = true;
		
		yield return new WaitForSeconds(0.1f);
		
		UpdateInfo(currentCarInfo);
		
		// Reset flag
		flagButtonClaimActionDoing = false;
	}
	
	private IEnumerator UpdateAfterClaimBilling(float time)
	{
		yield return new WaitForSeconds(time);
		
		// Example: factor 0.5 and amount 30 pay 30 hard currency.
		currentCarInfo.carTrunkChronometer.Claim(new Price((int)(conversionFactor * currentCarInfo.carTrunkChronometer.amount * 2f), CurrencyType.HARD_CURRENCY));
	}
	#endregion
	
	// TUTORIAL
	#region GUITutorial
	/// <summary>
	/// Tutorial the claim.
	/// </summary>
	public void TutoClaim()
	{
		// Claims through the garage controller's trunk widget, which may be a different instance
		// from this one, then destroys the tutorial panel.
		GUIWdCarTrunkMain guiWdCarTrunkMain = null;
		if (GUIControllerGarage.instance)
		{
			guiWdCarTrunkMain = GUIControllerGarage.instance.wdCarTrunk.GetComponent<GUIWdCarTrunkMain>();
		}
		
		if (guiWdCarTrunkMain != null)
			guiWdCarTrunkMain.Claim();
		
		if (this.pnParent)
			Destroy(this.pnParent.gameObject);
	}
	
	/// <summary>
	/// Tutorial the claim x2.
	/// </summary>
	public void TutoClaimX2()
	{
		// Same flow as TutoClaim, but starts the video-based double claim.
		GUIWdCarTrunkMain guiWdCarTrunkMain = null;
		if (GUIControllerGarage.instance)
		{
			guiWdCarTrunkMain = GUIControllerGarage.instance.wdCarTrunk.GetComponent<GUIWdCarTrunkMain>();
		}
		
		if (guiWdCarTrunkMain != null)
			guiWdCarTrunkMain.ClaimX2();
		
		if (this.pnParent)
			Destroy(this.pnParent.gameObject);
	}
	#endregion
}
