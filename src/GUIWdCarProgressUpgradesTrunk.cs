/*
 * Shows a car's trunk size and two bars: the current trunk fill and the next-level trunk fill.
 * Both are divided by the top-level fill, so a trunk at its top level reads 1. UpdateInfo sets the
 * label, the increase text and the bars at once, and stores them as start values. A level-up event
 * counts the size up over 1 second and animates the main bar over 2 seconds. After a 2.1-second
 * wait, a coroutine animates the next-level bar so it follows the main one. StopAllCoroutines
 * cancels that wait if another level-up comes first.
 */
using UnityEngine;
using System.Collections;

public class GUIWdCarProgressUpgradesTrunk : MonoBehaviour 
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
		CarTrunk amountTrunk = currentCarInfo.carTrunkChronometer.trunk;
		CarTrunk amountTrunkNext = currentCarInfo.carTrunkChronometer.GetNextLevelTrunk();
        float amountFillBar = currentCarInfo.carTrunkChronometer.GetLevelFill();
        float amountFillBarIncrease = currentCarInfo.carTrunkChronometer.GetNextLevelFill();
        float highPerformancePercentageAmount = currentCarInfo.carTrunkChronometer.GetHighLevelFill();
		
		// The size is kept as the starting number for the next count-up effect.
		lastAmount = amountTrunk.size;		
		lastAmountFillBar = amountFillBar / highPerformancePercentageAmount;
		lastAmountFillBarIncrease = amountFillBarIncrease / highPerformancePercentageAmount;
		
		lbAmount.text = lastAmount.ToString("N0", Singleton<GUIUtils>.instance.ci) + "";
		
		// Equal current and next trunk sizes show MAX; otherwise the gain shows, so sizes 6 and 8
		// give +2.
		if(amountTrunk.size == amountTrunkNext.size)
		{
			lblIncrease.text = "MAX";
		}
		else
		{
			lblIncrease.text = "+" + (amountTrunkNext.size - amountTrunk.size + "");
		}
		
		fillBar.fillAmount = lastAmountFillBar;
		fillBarIncrease.fillAmount = lastAmountFillBarIncrease;
	}
	
	void OnCarProgressLevelUp (CarInfo carInfo)	
	{
		// Stops a pending next-bar animation from an earlier level-up, leaving its stored start
		// value unchanged.
		StopAllCoroutines();
		
		// Non-deletable code
		currentCarInfo = carInfo;
		
		float amountFillBarNew = currentCarInfo.carTrunkChronometer.GetLevelFill();	
        float highPerformancePercentageAmount = currentCarInfo.carTrunkChronometer.GetHighLevelFill();					
		
        // Efecto : Número de puntos de diferencia
        Singleton<GUIUtils>.instance.ChangeCurrencyEffect(lbAmount, lastAmount, carInfo.carTrunkChronometer.trunk.size - lastAmount, string.Empty, string.Empty, 1f);

		// Efecto rellenado barra
		Singleton<GUIUtils>.instance.ChangeFillEffect(fillBar, lastAmountFillBar, amountFillBarNew/highPerformancePercentageAmount - lastAmountFillBar, 2f);
			
		// Start coroutine 
		StartCoroutine(UpdateAfterIncreaseFill(highPerformancePercentageAmount));
			
		// Update old value for the next effect
		lastAmount = currentCarInfo.carTrunkChronometer.trunk.size;
		// Updated at once, while lastAmountFillBarIncrease changes only when the coroutine
		// finishes.
		lastAmountFillBar = amountFillBarNew / highPerformancePercentageAmount;				
	}
	
    private System.Collections.IEnumerator UpdateAfterIncreaseFill (float highLevelPercentage)
	{
		// esperamos a que toda la animación acabe
		yield return new WaitForSeconds(2.1f);
        // Read after the wait, so it uses the trunk state 2.1 seconds after the level-up.
        float nextLevelPercentage = currentCarInfo.carTrunkChronometer.GetNextLevelFill();
		// Efecto rellenado barra
		Singleton<GUIUtils>.instance.ChangeFillEffect(fillBarIncrease, lastAmountFillBarIncrease, nextLevelPercentage/highLevelPercentage - lastAmountFillBarIncrease, 2f);
		// Update old value for the next effect
		lastAmountFillBarIncrease = nextLevelPercentage / highLevelPercentage;	
	}
}
