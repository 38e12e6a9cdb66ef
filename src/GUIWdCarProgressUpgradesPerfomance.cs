/*
 * Shows a car's IR number and two bars: the current IR fill and the next-level IR fill. Both are
 * divided by the top-level fill, so a car at its top level reads 1. UpdateInfo sets everything at
 * once and stores the values. A level-up event counts the number up over 1 second and animates the
 * main bar over 2 seconds. A coroutine then waits 2.1 seconds and animates the next-level bar, so
 * that bar moves after the main one.
 */
using UnityEngine;
using System.Collections;

public class GUIWdCarProgressUpgradesPerfomance : MonoBehaviour 
{
	[Header("UI References")]
	// lbAmount
	public UILabel lbAmount;
	public UILabel lblIncrease;
	
	[Header("ProgressBar")]
	// fillBar
	public UISprite fillBar;
	public UISprite fillBarIncrease;
	
	
	private CarInfo currentCarInfo;
	
	private int lastAmount; 
	private float lastAmountFillBar;
	private float lastAmountFillBarIncrease;
	
	void OnEnable ()
	{
		CarProgressController.OnCarProgressLevelUp += OnCarProgressLevelUp;
    }
	
	void OnDisable ()
	{
		CarProgressController.OnCarProgressLevelUp -= OnCarProgressLevelUp;
	}
	
	public void UpdateInfo (CarInfo carInfo)	
	{								
		// Save current car info
		currentCarInfo = carInfo;
		
		// Actualizamos las variables
		int amount = currentCarInfo.IR;
		int amountNext = currentCarInfo.IR_NEXT;
		float amountFillBar = currentCarInfo.carPerformanceConfiguration.GetIRFill();
		float amountFillBarIncrease = currentCarInfo.carPerformanceConfiguration.GetNextIRFill();
		float highPerformancePercentageAmount = currentCarInfo.carPerformanceConfiguration.GetHighIRFill();
			
		lastAmount = amount;
		
		// With a fill of 40, a next fill of 50 and a top fill of 100, the bars read 0.4 and 0.5.
		lastAmountFillBar = amountFillBar / highPerformancePercentageAmount;
		lastAmountFillBarIncrease = amountFillBarIncrease / highPerformancePercentageAmount;
		
		lbAmount.text = amount.ToString("N0", Singleton<GUIUtils>.instance.ci);
		
		// Equal current and next IR shows MAX; otherwise the gain shows, so 120 and 135 give +15.
		if(amount == amountNext)
		{
			lblIncrease.text = "MAX";
		}
		else
		{
			lblIncrease.text = "+" + (amountNext - amount + "");
		}
		
		fillBar.fillAmount = lastAmountFillBar;
		fillBarIncrease.fillAmount = lastAmountFillBarIncrease;
	}
	
	void OnCarProgressLevelUp (CarInfo carInfo)	
	{
		// Cancels a delayed next-bar animation from an earlier level-up, whose stored start value
		// then stays unchanged.
		StopAllCoroutines();
		
		// Non-deletable code
		currentCarInfo = carInfo;
		
		float amountFillBarNew = currentCarInfo.carPerformanceConfiguration.GetIRFill();	
		float highPerformancePercentageAmount = currentCarInfo.carPerformanceConfiguration.GetHighIRFill();					
		
		// Efecto : Número de puntos de diferencia
		Singleton<GUIUtils>.instance.ChangeCurrencyEffect(lbAmount, lastAmount, carInfo.IR - lastAmount, string.Empty, string.Empty, 1f);
		// Efecto rellenado barra
		Singleton<GUIUtils>.instance.ChangeFillEffect(fillBar, lastAmountFillBar, amountFillBarNew/highPerformancePercentageAmount - lastAmountFillBar, 2f);
			
		// Start coroutine 
		StartCoroutine(UpdateAfterIncreaseFill(highPerformancePercentageAmount));
			
		// Update old value for the next effect
		lastAmount = carInfo.IR;
		// Updated at once, while lastAmountFillBarIncrease changes only when the coroutine
		// finishes.
		lastAmountFillBar = amountFillBarNew / highPerformancePercentageAmount;				
	}
	
    private System.Collections.IEnumerator UpdateAfterIncreaseFill (float highLevelPercentage)
	{
		// esperamos a que toda la animación acabe
		yield return new WaitForSeconds(2.1f);
		// Read after the wait, so it reflects the car's configuration as it is 2.1 seconds after
		// the level-up.
		float nextLevelPercentage = currentCarInfo.carPerformanceConfiguration.GetNextIRFill();
		// Efecto rellenado barra
		Singleton<GUIUtils>.instance.ChangeFillEffect(fillBarIncrease, lastAmountFillBarIncrease, nextLevelPercentage/highLevelPercentage - lastAmountFillBarIncrease, 2f);
		// Update old value for the next effect
		lastAmountFillBarIncrease = nextLevelPercentage / highLevelPercentage;	
	}
}
