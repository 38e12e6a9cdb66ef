/*
 * Paints the hover requirement widget's border, button, background, shadow, price and lock
 * backgrounds, and labels with fixed grey and white colors from GUIUtils. It repaints each time
 * the widget is enabled, so the colors are applied again whenever it is shown.
 */
using UnityEngine;

public class GUIWdCarLockedRequirementHover : MonoBehaviour
{
	// Border
	public UISprite spBorder;
	// BotButton
	public UISprite spBotButton;	
	// background
	public UISprite spBackground;
	// spPriceBackground
	public UISprite[] spPriceBackground;	
	// spLockBackground
	public UISprite[] spLockBackground;
    // shadow
    public UISprite spShadow;
	
	// icLock
	public UILabel icLock;
	// lbUnlock
	public UILabel lbUnlock;
	// lbAmount
	public UILabel lbAmount;

	// lbHardCurrency
	public UILabel[] lbHardCurrency;
	
	
	// ENABLE
	void OnEnable()
	{
		UpdateUIColor();
	}	
	
	/// <summary>
	/// Updates the UI general colors.
	/// </summary>
	void UpdateUIColor()
	{
		// Border
		spBorder.color = Singleton<GUIUtils>.instance.GrisDeseleccionado;
		// BotButton
		spBotButton.color = Singleton<GUIUtils>.instance.GrisRebobinar;
		// background
		spBackground.color = Singleton<GUIUtils>.instance.GrisToggleOvalo;	
		// shadow
		spShadow.color = Singleton<GUIUtils>.instance.GrisClaroFill;			
		
		// spPriceBackground
		for(int i = 0 , ilen = spPriceBackground.Length; i < ilen; i++)
		{
			// Both sprite arrays are read without a null check, so they must be assigned, even if
			// empty.
			spPriceBackground[i].color = Singleton<GUIUtils>.instance.GrisOscuro;
		}
		
		// spLockBackground
		for(int i = 0 , ilen = spLockBackground.Length; i < ilen; i++)
		{
			spLockBackground[i].color = Singleton<GUIUtils>.instance.GrisClaroFill;
		}
		

		// icLock
		icLock.color = Singleton<GUIUtils>.instance.GrisDeseleccionado;
		// lbUnlock
		lbUnlock.color = Singleton<GUIUtils>.instance.GrisClaroTickets;
		// lbAmount
		lbAmount.color = Singleton<GUIUtils>.instance.Blanco;
		// lbHardCurrency
		if(lbHardCurrency != null && lbHardCurrency.Length > 0)
		{
			// Only the first two labels are colored: the first white, the second light grey. Any
			// further entries keep their color, and a null or empty array is skipped.
			lbHardCurrency[0].color = Singleton<GUIUtils>.instance.Blanco;
			if(lbHardCurrency.Length > 1)
			{
				lbHardCurrency[1].color = Singleton<GUIUtils>.instance.GrisClaroFill;
			}
		}	
	}	
}
