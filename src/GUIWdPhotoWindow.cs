/*
 * Shows the photo result window. On enable it prints the current reward and the boosted amount
 * offered for watching a video. Refresh sets the title and the car shop button from the photo's
 * state. The video button hides itself and loads a rewarded video when ads allow, and the callback
 * grants the increased reward, shows the increased widget and reports the boosted amount to
 * analytics.
 */
using UnityEngine;

public class GUIWdPhotoWindow : MonoBehaviour
{
	public UIWidget wdReward;
	public UIWidget wdCarShopButton;
	public UILabel lbTitulo;
	public UILabel lbExperience;
	public UILabel lbSoftCurrency;
	public UILabel lbSoftVideoCurrency;
	public UILabel lbSoftVideoCurrencyOnWatched;
	public GUIPhotoTrialController GUIPhotoTrialController;
	public UIWidget wdIncreasedReward;
	public UIWidget wdGiveHardByVideo;
	

	private void OnEnable()
	{	
		UpdateGUI();
	}

	public void Refresh ( PhotoInfo photoInfo )
	{
		// A daily mission takes priority over completion, and only a daily photo shows the car
		// shop button.
		if ( photoInfo.isDailyMission )
		{
			NGUITools.SetActive ( wdCarShopButton.gameObject , true );
			lbTitulo.text = Localization.Get ( "ingame_message_daily_photo_found" );
		}
		else if ( !photoInfo.completed )
		{
			NGUITools.SetActive ( wdCarShopButton.gameObject , false );
			lbTitulo.text = Localization.Get ( "photo_found" );
		}
		else
		{
			NGUITools.SetActive ( wdCarShopButton.gameObject , false );
			lbTitulo.text = Localization.Get ( "photo_already_found" );
		}
		

	}
	
	public void EndPhotoMode()
	{
		this.GUIPhotoTrialController.EndPhotoMode();
	}

	public void GiveSoftByVideoRewards()
	{
		if( ManagerAds.instance.CanWathcVideoReward( true ) )
		{
			// The video offer is hidden before loading, so it cannot be started again while the
			// video loads.
			NGUITools.SetActive(wdGiveHardByVideo.gameObject, false);
			ManagerAds.instance.LoadVideoReward(_GiveSoftByVideoRewards);
		}
	}

	void _GiveSoftByVideoRewards()
	{
		ManagerBilling.instance.GiveIncreaseReward( ManagerPlayerProgress.instance.reward.currency, ManagerBilling.instance.OFFER_PERCENTAGE );
		NGUITools.SetActive(wdIncreasedReward.gameObject, true);

		// The reported amount is recomputed from the same currency and percentage used for the
		// grant.
		ManagerAnalitycs.instance.IncentivedVideoPlayed( Analitycs_INCENTIVE_VIDEO_TYPE.CURRENCY,
		                                                ManagerBilling.instance.GetIncreaseReward( ManagerPlayerProgress.instance.reward.currency, ManagerBilling.instance.OFFER_PERCENTAGE ).amount);
	}

	void UpdateGUI()
	{
		lbSoftCurrency.text = ManagerPlayerProgress.instance.reward.currency.amount.ToString();
		// Both video labels show the same increased amount, computed from the current reward and
		// the offer percentage.
		int increasedSCamount = ManagerBilling.instance.GetIncreaseReward( ManagerPlayerProgress.instance.reward.currency, ManagerBilling.instance.OFFER_PERCENTAGE ).amount;
		lbSoftVideoCurrency.text = increasedSCamount+"";
		lbSoftVideoCurrencyOnWatched.text = increasedSCamount+"";
		NGUITools.SetActive(wdIncreasedReward.gameObject, false);
		NGUITools.SetActive(wdGiveHardByVideo.gameObject, true);
	}
}
