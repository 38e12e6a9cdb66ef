/*
 * Paints an upgrade hover widget with grey and white colors while it is enabled. On disable it
 * restores the amount label's earlier color. Every reference is null-checked before use in
 * UpdateUIColor, so a prefab may leave some unassigned.
 */
using UnityEngine;

public class GUIWdCarLockedRequirementHoverUpgrades : MonoBehaviour
{
	// spSquareBase_7
	public UISprite spSquareBase_7;
	// spSquareBase_10
	public UISprite spSquareBase_10;
	// spSquareBase_11
	public UISprite spSquareBase_11;

	// spCircle_14
	public UISprite spCircle_14;
	
	// icTick_16
	public UILabel icTick_16;
	
	// lbAmount
	public UILabel lbAmount;
	
	// lbIcon
	public UILabel[] lbIcon;
	
	
	private Color lastLabelColor;
	// ENABLE
	void OnEnable()
	{
		// Saves the label's color before UpdateUIColor sets it to white, so OnDisable can put it
		// back.
		lastLabelColor = lbAmount.color;
		
		UpdateUIColor();
	}		
	
	void OnDisable()
	{
		lbAmount.color = lastLabelColor;
	}	
	
	/// <summary>
	/// Updates the UI general colors.
	/// </summary>
	void UpdateUIColor()
	{
		// spSquareBase_7
		if(spSquareBase_7 != null) spSquareBase_7.color = Singleton<GUIUtils>.instance.GrisOscuro;
		// spSquareBase_10
		if(spSquareBase_10 != null) spSquareBase_10.color = Singleton<GUIUtils>.instance.GrisDeseleccionado;
		// spSquareBase_11
		if(spSquareBase_11 != null) spSquareBase_11.color = Singleton<GUIUtils>.instance.GrisDeseleccionado;
		// spCircle_14
		if(spCircle_14 != null) spCircle_14.color= Singleton<GUIUtils>.instance.GrisOscuro;
		// icTick_16
		if(icTick_16 != null) icTick_16.color = Singleton<GUIUtils>.instance.GrisOscuro;
		// lbAmount
		if(lbAmount != null) lbAmount.color = Singleton<GUIUtils>.instance.Blanco;
		// lbIcon
		if(lbIcon != null && lbIcon.Length > 0)
		{
			// Only the first two icon labels are colored, both the same light grey; any further
			// entries keep their color.
			lbIcon[0].color = Singleton<GUIUtils>.instance.GrisClaroFill;						
			if(lbIcon.Length > 1)
			{
				lbIcon[1].color = Singleton<GUIUtils>.instance.GrisClaroFill;						
			}
		}			
	}
}
