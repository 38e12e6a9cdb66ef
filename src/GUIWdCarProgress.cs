/*
 * Shows a car's level as text and as a fill bar equal to level divided by top level. UpdateInfo
 * sets both at once. A level-up event plays the label's scale tween and has GUIUtils animate the
 * bar over 2 seconds. lastAmountFillBar holds the start point for the next animation, and Localize
 * rebuilds the text when the language changes.
 */
using UnityEngine;

public class GUIWdCarProgress : MonoBehaviour 
{
	[Header("UI References")]
	// lbAmount
	public UILabel lbAmount;
	public UILabel lbLimitLevel;
	
	[Header("ProgressBar")]
	// fillBar
	public UISprite fillBar;
	// topbar del progressBar
	public GUIWdTopBar wdTopBar;
	
	private TweenScale tweenScale;
	
	private CarInfo currentCarInfo;
	private float lastAmountFillBar;
	
	void Awake ()
	{
		// The amount label must carry a TweenScale, since level-up events play it.
		tweenScale = lbAmount.GetComponent<TweenScale>();
	}
	
	void OnEnable ()
	{
		CarProgressController.OnCarProgressLevelUp += OnCarProgressLevelUp;
		Localization.onLocalize += Localize;
	}
	
	void OnDisable ()
	{
		CarProgressController.OnCarProgressLevelUp -= OnCarProgressLevelUp;
		Localization.onLocalize -= Localize;
	}
	
	  	/// <summary>
	/// Localize this instance.
	/// </summary>
	void Localize ()
	{
		// Reads currentCarInfo, so UpdateInfo must have run before any language change.
		lbAmount.text = Localization.Get("general_level") + " " + currentCarInfo.carProgress.level + "";
		lbLimitLevel.text = "/" + Localization.Get("general_level") + " " + currentCarInfo.carProgress.GetHighLevel();
	}
	
	public void UpdateInfo (CarInfo carInfo)	
	{								
		// Save current car info
		currentCarInfo = carInfo;
		
		// Update level amount
		lbAmount.text = Localization.Get("general_level") + " " + currentCarInfo.carProgress.level + "";
		lbLimitLevel.text = "/" + Localization.Get("general_level") + " " + currentCarInfo.carProgress.GetHighLevel();

		// Level 3 of a top level of 10 fills the bar to 0.3.
		lastAmountFillBar = (float)currentCarInfo.carProgress.level / (float)currentCarInfo.carProgress.GetHighLevel();
		fillBar.fillAmount = lastAmountFillBar;		
	}
	
	void OnCarProgressLevelUp (CarInfo carInfo)
	{
		tweenScale.enabled = true;
		tweenScale.PlayForward();
		
		StopAllCoroutines();
		
		// Non-deletable code
		currentCarInfo = carInfo;
		
		float amountFillBarNew = (float)currentCarInfo.carProgress.level / (float)currentCarInfo.carProgress.GetHighLevel();				
		
		// Nivel Car
		lbAmount.text = Localization.Get("general_level") + " " + currentCarInfo.carProgress.level + "";
		lbLimitLevel.text = "/" + Localization.Get("general_level") + " " + currentCarInfo.carProgress.GetHighLevel();

		// Efecto rellenado barra
		Singleton<GUIUtils>.instance.ChangeFillEffect(fillBar, lastAmountFillBar, amountFillBarNew - lastAmountFillBar, 2f);		
		// For a rise from 3 to 4 of 10, the effect runs from 0.3 by 0.1, and 0.4 becomes the next
		// start point.
		lastAmountFillBar = (float)currentCarInfo.carProgress.level / (float)currentCarInfo.carProgress.GetHighLevel();
	}
}
