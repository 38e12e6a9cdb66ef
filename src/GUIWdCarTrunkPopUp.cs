/*
 * Shows the selected car's trunk popup. It shows a countdown while the trunk chronometer has time
 * left, and otherwise the progress view, along with the amount/size label, fill bar and reward
 * value. The chronometer's availability event switches from the timer to the progress view while
 * the popup is open. Update refreshes the countdown and a no-internet icon every frame, and
 * GoToGaraje opens that car's details in the main menu.
 */
using UnityEngine;

public class GUIWdCarTrunkPopUp : MonoBehaviour {

	[Header("Widgets")]
	public GameObject wdTimer;
	public GameObject wdProgress;
	public UIWidget wdBtClose;

	[Header("UI References")]
	public UILabel lbTimeLeft;
	public UILabel icWifi;
	public UILabel lbAmount;
	public UILabel lbReward;

	[Header("ProgressBar")]
	public UISprite fillBar;

	float conversionFactor;

	void OnEnable(){
		// On the tutorial's car trunk step, the close button is hidden and back-button actions are
		// cleared, so the popup can only be left through its other buttons. The flag is then
		// reset, so later openings keep the close button unless the flag is set again.
		if (Singleton<ManagerTutorial>.instance.carTrunk) {
			NGUITools.SetActive (wdBtClose.gameObject, false);
			Singleton<BackButton>.instance.Clear ();

			Singleton<ManagerTutorial>.instance.carTrunk = false;
		}

		CarTrunkChronometer.OnCarTrunkAvailable += ShowProgress;

		conversionFactor = Singleton<EconomyManager> .instance.carDAO.GetConversionFactorBadgesSC ();
		if (Singleton<ManagerCarLoader>.instance.selectedCarInfo.carTrunkChronometer.timeLeft == 0) {
			ShowProgress ();
		} else {
			ShowTimer ();
		}
		
		lbAmount.text = Singleton<ManagerCarLoader>.instance.selectedCarInfo.carTrunkChronometer.amount.ToString("N0", Singleton<GUIUtils>.instance.ci)+"/"+Singleton<ManagerCarLoader>.instance.selectedCarInfo.carTrunkChronometer.trunk.size.ToString("N0", Singleton<GUIUtils>.instance.ci);
		fillBar.fillAmount = (float)Singleton<ManagerCarLoader>.instance.selectedCarInfo.carTrunkChronometer.amount / (float)Singleton<ManagerCarLoader>.instance.selectedCarInfo.carTrunkChronometer.trunk.size;

		// The reward is the amount times the badge conversion factor, truncated. For example, 25
		// badges at a factor of 1.5 give 37.5, shown as 37.
		lbReward.text = ((int)(conversionFactor * Singleton<ManagerCarLoader>.instance.selectedCarInfo.carTrunkChronometer.amount)).ToString("N0", Singleton<GUIUtils>.instance.ci);
	}
	
	void OnDisable(){
		CarTrunkChronometer.OnCarTrunkAvailable -= ShowProgress;
	}

	void Update(){
		lbTimeLeft.text = Converter.SecondsToHhMmSs(Singleton<ManagerCarLoader>.instance.selectedCarInfo.carTrunkChronometer.timeLeft);
		NGUITools.SetActive (icWifi.gameObject, !Singleton<ManagerTime>.instance.isInternetAvailable);
	}

	/// <summary>
	/// The optional CarInfo parameter lets this method match the chronometer event and also be
	/// called directly from OnEnable.
	/// </summary>
	private void ShowProgress(CarInfo carInfo = null){
		NGUITools.SetActive(wdTimer.gameObject, false);
		NGUITools.SetActive(wdProgress.gameObject, true);
	}

	private void ShowTimer(){
		NGUITools.SetActive (wdTimer.gameObject, true);
		NGUITools.SetActive (wdProgress.gameObject, false);
	}

	public void GoToGaraje() {
        Singleton<ManagerScenes>.instance.idCarToShow = Singleton<ManagerCarLoader>.instance.selectedCarInfo.ID;
        Singleton<ManagerScenes>.instance.goToCarDetails = true;
		// Restores timeScale to 1, so the main menu does not start frozen if the game was paused.
		Time.timeScale = 1;
        Singleton<ManagerScenes>.instance.LoadMainScene(MainScene.MAIN_MENU, true);
	}

}
