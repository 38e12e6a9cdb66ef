/*
 * Sets up the shared info widget for a dealership, garage or workshop point. Each Update method
 * chooses which title, tier and icon elements are visible and sets localized text. The
 * point-of-interest arguments are not read, so the content depends only on which method is called.
 */
using UnityEngine;

public class GUIWdFreeLocation : MonoBehaviour
{
	public UILabel lbTitle;
	public UILabel lbTitleCarStore;

	#region Tier
	[Header("Tier")]
	public UIWidget wdTier;
	public UILabel icTier;
	public UISprite spTierShadow;
	#endregion

	public UILabel icLocation;
	public UILabel icWorkshop;
	public UILabel lbInfo;

	public void UpdateGUICarStore( POICarStoreInfo poiCarStoreInfo )
	{
		// The dealership uses its own title label and the tier widget, while the garage and
		// workshop use lbTitle.
		lbTitleCarStore.text = Localization.Get ( "general_dealership" );

		NGUITools.SetActive( wdTier.gameObject , true );
		NGUITools.SetActive( lbTitle.gameObject , false );
		NGUITools.SetActive( icLocation.gameObject , true );
		NGUITools.SetActive( icWorkshop.gameObject , false );

		icLocation.text = "9";
		lbInfo.text = Localization.Get ( "Dealership_description" );
	}

	public void UpdateGUIGarage( POIGarageInfo poiGarageInfo )
	{
		lbTitle.text = Localization.Get ( "general_garage" );

		NGUITools.SetActive( lbTitle.gameObject , true );
		NGUITools.SetActive( wdTier.gameObject , false );
		NGUITools.SetActive( icLocation.gameObject , true );
		NGUITools.SetActive( icWorkshop.gameObject , false );

		// The location icon gets a fixed one-character text for each place type.
		icLocation.text = "A";
		lbInfo.text = Localization.Get ( "garage_description" );

		
	}

	public void UpdateGUIWorkshop( POIWorkshopInfo poiWorkshopInfo )
	{
		lbTitle.text = Localization.Get ( "workshop_workshop" );

		NGUITools.SetActive( wdTier.gameObject , false );
		NGUITools.SetActive( lbTitle.gameObject , true );
		// The workshop swaps the location icon for its own icon and leaves icLocation's text
		// unchanged.
		NGUITools.SetActive( icLocation.gameObject , false );
		NGUITools.SetActive( icWorkshop.gameObject , true );
		lbInfo.text = Localization.Get ( "workshop_description" );
	
	}
}
