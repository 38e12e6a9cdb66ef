/*
 * Upgrade button for an unlocked car below its top level. UpdateInfo checks whether the balances
 * cover the next level's prices. It then paints the button green and enables the scale tween, or
 * paints it in the blocked blue colors and stops the tween. It also picks the click sound. Upgrade
 * buys the current progress prices, and on success _Upgrade raises the car's level and destroys
 * the tutorial panel if one is set.
 */
using UnityEngine;

public class GUIWdCarLockedRequirementHoverUpgradesButton : MonoBehaviour
{
	public CarInfo currentCarInfo;
	
	public UISprite spBackground;	
	public UISprite spShadow;	
	public UISprite spShadowIcon;
	
	public UILabel lbText;
	public UILabel lbArrow;
	
	public TweenScale tweenScale;

	private GUIAudioClip guiAudioClip;	
	
	void OnEnable ()
	{	
		// When no car is assigned, the button falls back to the car selected in the loader.
		if(!currentCarInfo) currentCarInfo = Singleton<ManagerCarLoader>.instance.selectedCarInfo;
		
		UpdateInfo(currentCarInfo);
	}
	
	public void UpdateInfo (CarInfo carInfo)
	{
		currentCarInfo = carInfo;
		
		// For a locked or top-level car nothing changes, so colors, tween and sound from an
		// earlier call remain.
		if(carInfo.IsUnlock() && !carInfo.carProgress.isHighLevel())
		{			
			Price[] priceOne = carInfo.carProgress.GetNextLevel().prices;			

			// Only the first non-hard price and the hard-currency price are checked; a missing one
			// counts as affordable.
			Price priceTemp1 = System.Array.Find(priceOne, x => x.currency != CurrencyType.HARD_CURRENCY);
            Price priceTemp2 = System.Array.Find(priceOne, x => x.currency == CurrencyType.HARD_CURRENCY);

            // For a next level costing 1000 soft and 5 hard, balances of 1200 and 3 leave the
            // button disabled.
            bool enabled = (priceTemp1 == null || priceTemp1.amount <= Singleton<ManagerBilling>.instance.GetBalance(priceTemp1.currency)) &&
                           (priceTemp2 == null || priceTemp2.amount <= Singleton<ManagerBilling>.instance.GetBalance(priceTemp2.currency));
			if(enabled)
			{
				guiAudioClip = GUIAudioClip.upgradeClic;
				
				if(spBackground != null) spBackground.color = Singleton<GUIUtils>.instance.VerdeAguaMuyClaro;
				if(spShadow != null) spShadow.color = Singleton<GUIUtils>.instance.VerdeAguaClaro;
				if(spShadowIcon != null) spShadowIcon.color = Singleton<GUIUtils>.instance.VerdeAguaClaro;
				if(lbText != null) lbText.color = Singleton<GUIUtils>.instance.Negro;
				if(lbArrow != null) lbArrow.color = Singleton<GUIUtils>.instance.VerdeAguaOscuro;
			   
				tweenScale.enabled = true;
			}
			else
			{
				guiAudioClip = GUIAudioClip.disabledClic;
				
				if(spBackground != null) spBackground.color = Singleton<GUIUtils>.instance.azulBloqued_1;
				if(spShadow != null) spShadow.color = Singleton<GUIUtils>.instance.azulBloqued_2;
				if(spShadowIcon != null) spShadowIcon.color = Singleton<GUIUtils>.instance.azulBloqued_4;
				if(lbText != null) lbText.color = Singleton<GUIUtils>.instance.blackBloqued;
				if(lbArrow != null) lbArrow.color = Singleton<GUIUtils>.instance.azulBloqued_3;
				
				tweenScale.enabled = false;
			}
		}
	}
	
	
	public void Upgrade ()
	{
		if(currentCarInfo.IsUnlock() && !currentCarInfo.carProgress.isHighLevel())
		{
			Singleton<GUIAudioController>.instance.PlayAudioClip(guiAudioClip);
			Singleton<ManagerBilling>.instance.Buy(_Upgrade, currentCarInfo.carProgress.progress.prices);
		}
	}
	
	
	private void _Upgrade ()
	{	
		currentCarInfo.carProgress.IncreaseLevel();	
		
		// pnParent is assigned only in the tutorial; when set, the whole panel is destroyed after
		// the level rises.
		if(pnParent)
			Destroy(pnParent.gameObject);
	}
	
	
	#region TUTORIAL
	[Header("TUTORIAL")]
	public UIPanel pnParent;
	#endregion
}
