/*
 * Shows a car's upgrade level and prices and lets the player buy the next level. UpdateInfo is
 * called directly and also, while the panel is enabled, on every CarProgressController level-up
 * event. It caches the car so that IncreaseCarLevel knows what to buy.
 */
using UnityEngine;
using JsonFx.Json;

public class GUIPnCarProgress : MonoBehaviour {
	
	[Header("Widgets References")]
	public UIWidget wdMaxLevel;
	public UIWidget wdButtonPay;
	public UIWidget wdBluePrint;

	[Header("UI References")]
	public UILabel lbAmount;
	public UILabel lbPriceSC;
	public UILabel lbPriceSCBluePrint;
	
	[Header("ProgressBar")]
	public UISprite fillBar;

	CarInfo currentCarInfo;
	
	
	
	void OnEnable(){
		CarProgressController.OnCarProgressLevelUp += UpdateInfo;
	}
	
	void OnDisable(){
		CarProgressController.OnCarProgressLevelUp -= UpdateInfo;
	}
	
	public void UpdateInfo(CarInfo carInfo){
		currentCarInfo = carInfo;

		CarProgress progress = currentCarInfo.carProgress.progress;

		// For example, level 3 with a high level of 10 shows "3/10" and fills the bar to 0.3.
		lbAmount.text = progress.level + "/" + currentCarInfo.carProgress.GetHighLevel();
		//UPDATE BAR;
		fillBar.fillAmount = (float)progress.level/(float)currentCarInfo.carProgress.GetHighLevel();
		//UPDATE PRICES		
		lbPriceSC.text = progress.prices[0].amount.ToString();

		// At the top level the pay button gives way to the max-level widget. Otherwise a blueprint
		// price appears only when the next level lists more than one price.
		if (currentCarInfo.carProgress.isHighLevel ()) {
			NGUITools.SetActive(wdButtonPay.gameObject,false);
			NGUITools.SetActive(wdMaxLevel.gameObject,true);
		} else {
			NGUITools.SetActive(wdButtonPay.gameObject,true);
			NGUITools.SetActive(wdMaxLevel.gameObject,false);
			if(currentCarInfo.carProgress.GetNextLevel().prices.Length >1){
				NGUITools.SetActive(wdBluePrint.gameObject,true);
				lbPriceSCBluePrint.text = currentCarInfo.carProgress.GetNextLevel().prices[1].amount.ToString();
			}else{
				NGUITools.SetActive(wdBluePrint.gameObject,false);
			}
		}
	}
	
	public void IncreaseCarLevel(){
		// The car's IncreaseLevel is passed as the purchase callback along with the next level's
		// prices, so UpdateInfo must already have set currentCarInfo.
		Singleton<ManagerBilling>.instance.Buy(currentCarInfo.carProgress.IncreaseLevel,currentCarInfo.carProgress.GetNextLevel().prices);
	}
	
	
}
