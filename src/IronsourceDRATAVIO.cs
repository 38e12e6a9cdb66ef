/*
 * Wraps the IronSource SDK for rewarded video, interstitial and banner ads. Init subscribes the
 * event handlers, starts the three ad units and requests the first interstitial and banner. After
 * that, SDK events update the availability flags that ShowInterstitial and ShowVideoReward check.
 * A caller's DoSomethingOnCloseAds is kept in a field and run later by the close or reward
 * handler. securityFlag blocks a second rewarded show until a reward, close or failure event
 * clears it, and bannerActive with firstLoad let show and hide calls made before the first banner
 * loads still take effect.
 */
using System;
using UnityEngine;

public class IronsourceDRATAVIO : MonoBehaviour
{
	private const string appID = "YOUR_IRONSOURCE_APP_KEY";

	/// <summary>
	/// Wanted banner visibility, read when a banner finishes loading so that a hide requested
	/// during the load is still applied.
	/// </summary>
	private bool bannerActive;

	/// <summary>
	/// Set by the ready event and cleared when an interstitial opens. A load failure does not
	/// change it.
	/// </summary>
	private bool isInterstitialAvailable;

	/// <summary>
	/// Follows the SDK's rewarded availability. It is cleared when a video starts and read back
	/// from the SDK when the video closes.
	/// </summary>
	private bool isVideoRewardAvailable;

	private bool initialize;

	/// <summary>
	/// Callback for the current rewarded show. It runs only from a reward event, so a video closed
	/// or failed without a reward never invokes it.
	/// </summary>
	public DoSomethingOnCloseAds lastDoSomethingOnCloseAdsVideoRewarded;

	/// <summary>
	/// Callback for the current interstitial, run by OnInterstitialAdClosedEvent.
	/// </summary>
	public DoSomethingOnCloseAds lastDoSomethingOnCloseAdsVideo;

	private string TAG = "*** IronsourceController *** ";

    private bool isInitialized;

    /// <summary>
    /// True once any banner has loaded. Before that, ShowBanner requests a banner instead of
    /// displaying one, and HideBanner only records the request.
    /// </summary>
    private bool firstLoad;

    /// <summary>
    /// Set when a rewarded video is shown and cleared by a reward, a close or a show failure, so
    /// ShowVideoReward calls made during a show are refused.
    /// </summary>
    private bool securityFlag;

    /// <summary>
    /// Runs its body once. Handlers are added before the units start so that events raised during
    /// startup reach them. bannerActive is set true because RequestBanner has just asked for a
    /// banner.
    /// </summary>
    public void Init()
	{
		if (!isInitialized)
		{
            isInitialized = true;

			SuscribeToEvents();

            IronSource.Agent.init(appID, IronSourceAdUnits.REWARDED_VIDEO);
            IronSource.Agent.init(appID, IronSourceAdUnits.INTERSTITIAL);
            IronSource.Agent.init(appID, IronSourceAdUnits.BANNER);

            IronSource.Agent.validateIntegration();

            RequestInterstitial();
            RequestBanner();

			bannerActive = true;
		}
	}

	/// <summary>
	/// Called only from Init's guarded block. A second call would add every handler again and run
	/// each callback twice.
	/// </summary>
	private void SuscribeToEvents()
	{
		IronSourceEvents.onRewardedVideoAvailabilityChangedEvent += OnRewardedVideoAvailabilityChangedEvent;
        IronSourceEvents.onRewardedVideoAdRewardedEvent += OnRewardedVideoAdRewardedEvent;
		IronSourceEvents.onRewardedVideoAdStartedEvent += OnRewardedVideoAdStartedEvent;
		IronSourceEvents.onRewardedVideoAdClosedEvent += OnRewardedVideoAdClosedEvent;
		IronSourceEvents.onInterstitialAdRewardedEvent += OnInterstitialAdRewardedEvent;
		IronSourceEvents.onRewardedVideoAdShowFailedEvent += OnRewardedFailed;
		IronSourceEvents.onInterstitialAdReadyEvent += OnInterstitialAdReadyEvent;
		IronSourceEvents.onInterstitialAdClosedEvent += OnInterstitialAdClosedEvent;
		IronSourceEvents.onInterstitialAdOpenedEvent += OnInterstitialAdOpenedEvent;
		IronSourceEvents.onInterstitialAdLoadFailedEvent += OnInterstitialAdFailedEvent;
		IronSourceEvents.onBannerAdLoadedEvent += BannerAdLoadedEvent;
		IronSourceEvents.onBannerAdLoadFailedEvent += BannerAdLoadFailedEvent;
		IronSourceEvents.onBannerAdClickedEvent += BannerAdClickedEvent;
		IronSourceEvents.onBannerAdScreenPresentedEvent += BannerAdScreenPresentedEvent;
		IronSourceEvents.onBannerAdScreenDismissedEvent += BannerAdScreenDismissedEvent;
		IronSourceEvents.onBannerAdLeftApplicationEvent += BannerAdLeftApplicationEvent;
	}

    /// <summary>
    /// Passes Unity's pause and resume state on to the SDK.
    /// </summary>
    void OnApplicationPause(bool pause)
    {
        IronSource.Agent.onApplicationPause(pause);
    }

    #region Banner

    void BannerAdLoadedEvent()
    {
		Debug.Log("IRONSOURCE BannerAdLoadedEvent");
        Debug.Log("IRONSOURCE bannerActive --> " + bannerActive);
		// Any loaded banner switches ShowBanner and HideBanner from recording a request to acting
		// on the existing banner.
		firstLoad = true;

		// If HideBanner ran while this banner was still loading, the banner is hidden as soon as
		// it arrives.
		if (!bannerActive)
        {
            Debug.Log("IRONSOURCE We have to hide banner!");
            HideBanner();
        }
    }

	void BannerAdLoadFailedEvent(IronSourceError error)
    {
		Debug.Log("IRONSOURCE BannerAdLoadFailedEvent - " + error.getDescription());
    }

    void BannerAdClickedEvent()
    {
		Debug.Log("IRONSOURCE BannerAdClickedEvent");
    }

	void BannerAdScreenPresentedEvent()
    {
		Debug.Log("IRONSOURCE BannerAdScreenPresentedEvent");
    }

	void BannerAdScreenDismissedEvent()
    {
		Debug.Log("IRONSOURCE BannerAdScreenDismissedEvent");
    }

	void BannerAdLeftApplicationEvent()
    {
		Debug.Log("IRONSOURCE BannerAdLeftApplicationEvent");
    }
    #endregion

	#region Video reward

	/// <summary>
	/// Also called after each interstitial closes and when a show finds none cached, so a new one
	/// is requested each time.
	/// </summary>
	void RequestInterstitial()
    {
        IronSource.Agent.loadInterstitial();
    }

	/// <summary>
	/// Requests a smart-size banner at the bottom of the screen. If the banner is no longer wanted
	/// when it loads, BannerAdLoadedEvent hides it.
	/// </summary>
	void RequestBanner()
    {
        IronSource.Agent.loadBanner(IronSourceBannerSize.SMART_BANNER, IronSourceBannerPosition.BOTTOM);
    }

    void OnInterstitialAdReadyEvent()
    {
        Debug.Log("IRONSOURCE OnInterstitialAdReadyEvent");
        isInterstitialAvailable = true;
    }

    void OnInterstitialAdFailedEvent(IronSourceError error)
    {
        Debug.Log("IRONSOURCE OnInterstitialAdFailedEvent " + error);
    }

    void OnInterstitialAdClosedEvent()
    {
        Debug.Log("IRONSOURCE OnInterstitialAdClosedEvent");
        if(lastDoSomethingOnCloseAdsVideo != null){
            lastDoSomethingOnCloseAdsVideo();
        }
        // Requests the next interstitial after the caller's continuation has run.
        RequestInterstitial();
    }

    void OnInterstitialAdOpenedEvent()
    {
        Debug.Log("IRONSOURCE OnInterstitialAdOpenedEvent");
        isInterstitialAvailable = false;
    }

	void OnRewardedVideoAvailabilityChangedEvent(bool available)
	{
		Debug.Log("IRONSOURCE OnRewardedVideoAvailabilityChangedEvent");
		isVideoRewardAvailable = available;
	}

	/// <summary>
	/// Runs the same reward steps as OnRewardedVideoAdRewardedEvent: the store animation if a
	/// credit store is open, the stored reward callback, a chronometer restart and release of
	/// securityFlag.
	/// </summary>
	void OnInterstitialAdRewardedEvent()
	{
		Debug.Log("IRONSOURCE OnInterstitialAdRewardedEvent");

		GUIWdCreditStoreController guiWdCreditStoreController = GameObject.FindObjectOfType<GUIWdCreditStoreController>();
		if (guiWdCreditStoreController)
		{
			guiWdCreditStoreController.RewardAnimation();
		}

		if(lastDoSomethingOnCloseAdsVideoRewarded != null){
			lastDoSomethingOnCloseAdsVideoRewarded();
    	}

		// Restarts the automatic-ad chronometer, so a reward postpones the next timed ad by a full
		// interval.
		Singleton<ManagerAdsChronometer>.instance.chrono.Reload();

        securityFlag = false;
	}

	void OnRewardedVideoAdRewardedEvent(IronSourcePlacement placement)
	{
        Debug.Log("IRONSOURCE OnRewardedVideoAdRewardedEvent: " + placement);

        GUIWdCreditStoreController guiWdCreditStoreController = GameObject.FindObjectOfType<GUIWdCreditStoreController>();
        if (guiWdCreditStoreController)
        {
            guiWdCreditStoreController.RewardAnimation();
        }

        if (lastDoSomethingOnCloseAdsVideoRewarded != null)
        {
            lastDoSomethingOnCloseAdsVideoRewarded();
        }

        Singleton<ManagerAdsChronometer>.instance.chrono.Reload();

        securityFlag = false;
    }

	/// <summary>
	/// Releases securityFlag so the player can try again and raises ManagerAds.OnAdsFailed. The
	/// stored reward callback is not run.
	/// </summary>
	void OnRewardedFailed(IronSourceError error){
		Debug.Log("IRONSOURCE OnRewardAdFailedEvent " + error);
		securityFlag = false;
		ManagerAds.LaunchAdsFailed();
	}

	void OnRewardedVideoAdStartedEvent()
	{
		Debug.Log("IRONSOURCE OnRewardedVideoAdStartedEvent");
		isVideoRewardAvailable = false;
	}

	void OnRewardedVideoAdClosedEvent()
	{
		Debug.Log("IRONSOURCE OnRewardedVideoAdClosedEvent");
		// Reads availability back from the SDK instead of waiting for the next availability event.
		isVideoRewardAvailable = IronSource.Agent.isRewardedVideoAvailable();
		securityFlag = false;
	}

	#endregion

	public bool IsVideoRewardAvailable()
	{
		return isVideoRewardAvailable;
	}

	public bool IsInterstitialAvailable()
	{
		return isInterstitialAvailable;
	}

	/// <summary>
	/// Shows only when the player's interstitial setting or the debug flag allows it. If no
	/// interstitial is cached, a load is requested and the callback runs at once so the caller's
	/// flow goes on. When ads are not allowed, the callback is not run.
	/// </summary>
	public void ShowInterstitial(DoSomethingOnCloseAds doSomethingOnCloseAds)
	{
		lastDoSomethingOnCloseAdsVideo = doSomethingOnCloseAds;

		if (Singleton<AdsPlayerManager>.instance.haveIntersticialAds || ManagerAds.debugFlagToShowAds)
		{
			if (IsInterstitialAvailable())
			{
				Debug.Log(TAG + "Showing video..");
				lastDoSomethingOnCloseAdsVideo = doSomethingOnCloseAds;
				IronSource.Agent.showInterstitial();
			}
			else
			{
				RequestInterstitial();
				if (doSomethingOnCloseAds != null)
				{
					doSomethingOnCloseAds();
				}
			}
		}else{
			Debug.LogError("No tenemos videos");
		}
	}

	/// <summary>
	/// The callback is stored even when the show is refused, so a later reward event runs the most
	/// recent one. If no video is available or securityFlag is set, nothing is shown and the
	/// callback does not run.
	/// </summary>
	public void ShowVideoReward(DoSomethingOnCloseAds doSomethingOnCloseAds)
    {
		Debug.Log(TAG + "Loading incentive video..");

		lastDoSomethingOnCloseAdsVideoRewarded = doSomethingOnCloseAds;

		if (IsVideoRewardAvailable() && !securityFlag)
		{
			Debug.Log(TAG + "Showing incentive video..");
			lastDoSomethingOnCloseAdsVideoRewarded = doSomethingOnCloseAds;

			IronSource.Agent.showRewardedVideo();

			securityFlag = true;
        }else{
            Debug.LogError(TAG + "Reward video available but bloqued");
        }
	}

	/// <summary>
	/// Before any banner has loaded, this requests one, and the load event leaves it visible
	/// because bannerActive is now true. After that it shows the existing banner again.
	/// </summary>
	public void ShowBanner()
    {
        Debug.Log("IRONSOURCE ShowBanner");
        bannerActive = true;

		if (!firstLoad){
			RequestBanner();
		}
		else
        {
            IronSource.Agent.displayBanner();
        }
		
    }

	/// <summary>
	/// Always records that the banner is unwanted. The SDK hide call is made only once a banner
	/// exists; before that, BannerAdLoadedEvent applies the hide.
	/// </summary>
	public void HideBanner()
    {
		bannerActive = false;

        if (firstLoad)
        {
            Debug.Log("IRONSOURCE HideBanner");
            IronSource.Agent.hideBanner();
        }
    }
}
