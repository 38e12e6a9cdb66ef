/*
 * Shows the selected car's trunk in the game HUD. While the trunk is collecting, it shows a fill
 * bar and an "amount/size" label; while it is waiting, it shows a countdown. OnEnable sets the
 * label and bar from the trunk chronometer, and FixedUpdate switches between the waiting and trunk
 * widgets each physics step. Every picked collectable animates the label and bar up to the trunk's
 * capacity. The full-trunk effects play when the fill reaches 1 and are reset when the chronometer
 * reports the trunk available again.
 */
using UnityEngine;

public class GUIWdCarTrunkGame : MonoBehaviour {

	public UILabel lbInfo;
	public UILabel lbCrono;
	public UIPanel trungGamePopUp;
	public TweenScale tweenScale;

	public UIWidget wdTrunk;
	public UIWidget wdWaitingTrunk;

	[Header("Tweens wdFullCarTrunk")]
	public TweenAlpha fullTrunkAlfa;
	public TweenPosition fullTrunkPosition;
	public TweenScale fullTrunkScale;

	[Header("ProgressBar")]
	public UISprite fillBar;
	public UISprite spFillCompleted;

	void OnEnable(){
		CarTrunkChronometer.OnCarTrunkAvailable += ShowProgress;
		ManagerBulleye.OnCollectionableInfoPicked += UpdateCoins;
		if(trungGamePopUp){
			NGUITools.SetActive (trungGamePopUp.gameObject, false);
		}
		if (!Singleton<ManagerTime>.instance.isInternetAvailable
		    && Singleton<ManagerCarLoader>.instance.selectedCarInfo.carTrunkChronometer.timeLeft == 0) {
			lbInfo.text = "--:--:--";
		}else{
			if(Singleton<ManagerCarLoader>.instance.selectedCarInfo.carTrunkChronometer.timeLeft == 0){
				lbInfo.text = Singleton<ManagerCarLoader>.instance.selectedCarInfo.carTrunkChronometer.amount.ToString("N0", Singleton<GUIUtils>.instance.ci) + "/" + Singleton<ManagerCarLoader>.instance.selectedCarInfo.carTrunkChronometer.trunk.size.ToString("N0", Singleton<GUIUtils>.instance.ci);
			}
		}
		// ShowProgress sets the label to amount/size, fills the bar, and hides the completed
		// sprite and full-trunk effects. The check below turns the completed sprite back on if the
		// trunk is already full.
		ShowProgress (Singleton<ManagerCarLoader>.instance.selectedCarInfo);

		// The integer amount and size are cast to float so the ratio keeps its fraction. For
		// example, 30 of 40 gives 0.75, and 40 of 40 gives 1, which shows the full state.
		float progress = (float)Singleton<ManagerCarLoader>.instance.selectedCarInfo.carTrunkChronometer.amount / (float)Singleton<ManagerCarLoader>.instance.selectedCarInfo.carTrunkChronometer.trunk.size;
		if (progress >= 1) {
			// tweenScale may be unassigned here, so it is checked before playing.
			if(tweenScale){
				tweenScale.PlayForward ();
			}

			NGUITools.SetActive(spFillCompleted.gameObject, true);
		}
	}
	
	void OnDisable(){
		CarTrunkChronometer.OnCarTrunkAvailable -= ShowProgress;
		ManagerBulleye.OnCollectionableInfoPicked -= UpdateCoins;
	}



	private void FixedUpdate()
	{
		
		// Runs each physics step, so the widgets and countdown text follow timeLeft without any
		// event.
		if (Singleton<ManagerCarLoader>.instance.selectedCarInfo.carTrunkChronometer.timeLeft > 0) {
			NGUITools.SetActive(wdWaitingTrunk.gameObject, true);
			NGUITools.SetActive(wdTrunk.gameObject, false);
			lbCrono.text = Converter.SecondsToHhMmSs(Singleton<ManagerCarLoader>.instance.selectedCarInfo.carTrunkChronometer.timeLeft);
			lbInfo.color = Singleton<GUIUtils>.instance.RojoPrincipal;
		} else {
			NGUITools.SetActive(wdWaitingTrunk.gameObject, false);
			NGUITools.SetActive(wdTrunk.gameObject, true);
			lbInfo.color = Singleton<GUIUtils>.instance.Blanco;

		}
	}

	public void OpenPopUP(){
		NGUITools.SetActive (trungGamePopUp.gameObject, true);
		Scene2GameLogic.instance.Pause ();
	}

	public void ClosePopPup(){
		Scene2GameLogic.instance.EndPause ();
		NGUITools.SetActive (trungGamePopUp.gameObject, false);
	}

	private void UpdateCoins(BulleyeInfo info){
		// realBadges is the part of the reward that fits in the trunk. With amount 35, size 40 and
		// a reward of 10, the sum 45 exceeds 40, so realBadges becomes 5.
		int realBadges = Singleton<ManagerBulleye>.instance.GetRewardByType (info.type).reward; 

		if (Singleton<ManagerCarLoader>.instance.selectedCarInfo.carTrunkChronometer.amount + Singleton<ManagerBulleye>.instance.GetRewardByType (info.type).reward > Singleton<ManagerCarLoader>.instance.selectedCarInfo.carTrunkChronometer.trunk.size) {
			realBadges = Singleton<ManagerCarLoader>.instance.selectedCarInfo.carTrunkChronometer.trunk.size - Singleton<ManagerCarLoader>.instance.selectedCarInfo.carTrunkChronometer.amount;
		}

		// Passes the current amount, the capped increment and a "/size" suffix to the currency
		// effect for the label.
		Singleton<GUIUtils>.instance.ChangeCurrencyEffect (lbInfo, Singleton<ManagerCarLoader>.instance.selectedCarInfo.carTrunkChronometer.amount, realBadges
		                                      , "/" + Singleton<ManagerCarLoader>.instance.selectedCarInfo.carTrunkChronometer.trunk.size.ToString ("N0", Singleton<GUIUtils>.instance.ci), string.Empty, 1);
		lbInfo.GetComponent<TweenScale> ().PlayForward ();

		// Both fractions use the amount from before this pick. For 35 of 40 plus 5, currentValue
		// is 0.875 and currentBadges is 0.125; they sum to 1, which triggers the full effects.
		float currentValue = (float)Singleton<ManagerCarLoader>.instance.selectedCarInfo.carTrunkChronometer.amount / (float)Singleton<ManagerCarLoader>.instance.selectedCarInfo.carTrunkChronometer.trunk.size;
		float currentBadges = (float)realBadges / (float)Singleton<ManagerCarLoader>.instance.selectedCarInfo.carTrunkChronometer.trunk.size;
			
		if (currentValue + currentBadges >= 1) {
			tweenScale.PlayForward ();
			NGUITools.SetActive(spFillCompleted.gameObject, true);

			PlayFullTrunkEffect();
		}

		// Passes the pre-pick fraction and the added fraction to the fill effect, which drives the
		// bar.
		Singleton<GUIUtils>.instance.ChangeFillEffect (fillBar, currentValue, currentBadges, 2);
	}

	/// <summary>
	/// Values come from the currently selected car in ManagerCarLoader. With a positive amount, the
	/// bar animates from 0 to amount/size; with none, it is set to empty directly.
	/// </summary>
	private void ShowProgress(CarInfo carInfo){
		lbInfo.text = Singleton<ManagerCarLoader>.instance.selectedCarInfo.carTrunkChronometer.amount.ToString ("N0", Singleton<GUIUtils>.instance.ci) + "/" + Singleton<ManagerCarLoader>.instance.selectedCarInfo.carTrunkChronometer.trunk.size.ToString ("N0", Singleton<GUIUtils>.instance.ci);

		if (Singleton<ManagerCarLoader>.instance.selectedCarInfo.carTrunkChronometer.amount > 0) {
			Singleton<GUIUtils>.instance.ChangeFillEffect (fillBar, 0, (float)Singleton<ManagerCarLoader>.instance.selectedCarInfo.carTrunkChronometer.amount / (float)Singleton<ManagerCarLoader>.instance.selectedCarInfo.carTrunkChronometer.trunk.size, 2);
		} else {
			fillBar.fillAmount = 0;
		}

		NGUITools.SetActive(spFillCompleted.gameObject, false);
		ResetFullTrunkEffect ();
	}

	public void ResetFullTrunkEffect(){
		fullTrunkAlfa.ResetToBeginning ();
		fullTrunkPosition.ResetToBeginning ();
		fullTrunkScale.ResetToBeginning ();
	}

	[ContextMenu ("PlayFullTrunkEffect")]
	public void PlayFullTrunkEffect(){
		// The effect is skipped until the tutorial step for the first full trunk is complete.
		if (!Singleton<ManagerTutorial>.instance.infoFirstTimeTrunkFullInGame.isComplete) {
			return;
		}

		fullTrunkAlfa.PlayForward ();
		fullTrunkPosition.PlayForward ();
		fullTrunkScale.PlayForward ();
	}
}
