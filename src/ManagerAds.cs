/*
 * Central ad entry point. It decides whether ads may be shown, sends requests to the IronSource
 * wrapper or the custom ads controller, and gives currency for rewarded views. Each show method
 * checks mustShow first, and when it is false runs the caller's callback straight away so game
 * flow does not wait on an ad. The number of rewarded views is saved per app and compared with a
 * limit read from economy data. ManagerAdsChronometer resets that count and listens to
 * OnAdsRewardAvailable. Start runs Init, which starts the SDKs, only once the COPPA prefs flag is
 * stored.
 */
using UnityEngine;

public class ManagerAds : Singleton<ManagerAds> {
    /// <summary>
    /// Price of the pending currency reward, read by GiveCurrencyAds when the reward is reported.
    /// </summary>
    private Price lastPrice;

    [Header("Controllers")]
    public IronsourceDRATAVIO ironsource;

    public CustomAdsController customAdsController;

    [Header("Paneles")]
    public GameObject pnAdsFade;

    [HideInInspector]
    public GameObject goAdsFadeInstance;

    [Header("Limits Ads/Hour")]
    public GameObject pnNoAdsAvailable;

    private string TAG = "ManagerAds";

    /// <summary>
    /// Limit that CanWathcVideoReward applies only when asked to. Load and OnReloadAdsParams
    /// overwrite it from economy data, so the inspector value holds only until then.
    /// </summary>
    public int LIMIT_REWARDS_ADS_AVAILABLES = 20;

    /// <summary>
    /// Rewarded views since the last reset. Save stores it as a decimal string.
    /// </summary>
    public int currentsAdsView;

    /// <summary>
    /// When false, ads are skipped and callbacks run at once, and LoadVideoReward_GiveCurrency
    /// gives the reward directly.
    /// </summary>
    public bool mustShow = true;

    /// <summary>
    /// Records whether this manager has asked for a banner, so ShowAdBanner and HideAdBanner do not
    /// repeat their calls.
    /// </summary>
    public bool showBanner;

    static public AdsRewardAvailableCallBack OnAdsRewardAvailable = null;

    /// <summary>
    /// Lets ShowInterstitial go ahead even when the player's interstitial setting is off.
    /// </summary>
    static internal bool debugFlagToShowAds;

    // Delegado para las propinas.
    private DoSomethingOnCloseAds doSomethingOnCloseAds;

    bool flagGodzilla = false;
    public delegate void AdsRewardAvailableCallBack();
    GameObject currentUIRoot
    {
        get
        {
            return UIRoot.list[0].GetComponentInChildren<UICamera>().gameObject;
        }
    }
    public delegate void AdsFailed();
    public static event AdsFailed OnAdsFailed;
    /// <summary>
    /// Static so the IronSource wrapper can raise it. The null check is needed because the event is
    /// null while no one is subscribed.
    /// </summary>
    public static void LaunchAdsFailed(){
        if(OnAdsFailed != null){
            OnAdsFailed();
        }
    }

    /// <summary>
    /// Load runs again on the auto-load signal, and the view limit is refreshed whenever ad params
    /// reload.
    /// </summary>
    void OnEnable()
    {
        AutoLoad.OnAutoLoadSignal += Load;
        AdsDAO.OnReloadAdsParams += OnReloadAdsParams;
    }

    void OnDisable()
    {
        AutoLoad.OnAutoLoadSignal -= Load;
        AdsDAO.OnReloadAdsParams -= OnReloadAdsParams;
    }

    /// <summary>
    /// Ads start here only after the COPPA prompt has been recorded. Otherwise Init waits for an
    /// explicit call.
    /// </summary>
    private void Start()
    {
		if (CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetBool(ManagerPlayerPrefs.COPPA_ALREADY_SHOWED, false))
		{
			Init();
		}

    }

	public void Init()
	{
        // Cleared first so that the next ShowAdBanner call is not blocked.
        showBanner = false;
		Load();

		ironsource.Init();
        customAdsController.Init();
	}


    public void ShowAdBanner()
    {
        if (CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetBool(ManagerPlayerPrefs.COPPA_ALREADY_SHOWED, false))
        {
            // All four conditions must hold. The !showBanner term stops a repeated call from
            // reloading the banner.
            if (mustShow && Singleton<RemoteConfiguration>.instance.globalBanner && Singleton<AdsPlayerManager>.instance.haveBanners && !showBanner)
            {
                showBanner = true;
                ironsource.ShowBanner();
            }
            else
            {
                Logger.Log(TAG, "No se mostraran banners -> mustShow: " + mustShow + ", globalBanner:" + Singleton<RemoteConfiguration>.instance.globalBanner + ", haveBanners:" + Singleton<AdsPlayerManager>.instance.haveBanners);
            }
        }
       
	}

    public void HideAdBanner()
    {
        // Hides only a banner this manager showed. With mustShow false, none was shown.
        if (mustShow && showBanner)
        {
            showBanner = false;
            ironsource.HideBanner();
        }
    }

    public void ShowAdVideo(ADS_TYPE_CONTROLLER adsType, DoSomethingOnCloseAds doSomethingOnClose)
    {
        if (!mustShow)
        {
            if (doSomethingOnClose != null)
            {
                doSomethingOnClose();
            }

            return;
        }

        // HEYZAP maps to an IronSource interstitial. CUSTOM runs the callback at once when
        // offline; with a current bundle it plays the custom video, and otherwise falls back to an
        // IronSource rewarded video.
        switch (adsType)
        {
            case ADS_TYPE_CONTROLLER.HEYZAP:

                Debug.LogError("ShowAdVideo");

                ironsource.ShowInterstitial(doSomethingOnClose);
                break;

            case ADS_TYPE_CONTROLLER.CUSTOM:
                if (!Singleton<ManagerTime>.instance.isInternetAvailable)
                {
                    if (doSomethingOnClose != null)
                    {
                        doSomethingOnClose();
                    }

                    return;
                }

                if (Singleton<ManagerBundle>.instance.currentBundle != null)
                {
                    customAdsController.LoadAdVideo(doSomethingOnClose);
                }
                else
                {
                    ironsource.ShowVideoReward(doSomethingOnClose);
                }

                break;
        }
    }

    /// <summary>
    /// Mostrar a una propina en este momento.
    /// </summary>
    /// <param name="adsType">tipo del anuncio</param>
    /// <param name="doSomethingOnClose">metodo que se llama post video</param>
    public void ShowRewardVideo(ADS_TYPE_CONTROLLER adsType, DoSomethingOnCloseAds doSomethingOnClose)
    {
        if (!mustShow)
        {
            if (doSomethingOnClose != null)
            {
                doSomethingOnClose();
            }

            return;
        }

        switch (adsType)
        {
            case ADS_TYPE_CONTROLLER.HEYZAP:

                ironsource.ShowVideoReward(doSomethingOnClose);
                break;

            case ADS_TYPE_CONTROLLER.CUSTOM:

                customAdsController.LoadAdVideoWithPostProcess(doSomethingOnClose);
                // CUSTOM videos restart the ad chronometer here, while IronSource rewards restart
                // it in their reward event.
                Singleton<ManagerAdsChronometer>.instance.chrono.Reload();

                break;
        }
    }



    /// <summary>
    /// Mostrar a una propina para los minijuegos.
    /// </summary>
    /// <param name="adsType">tipo del anuncio</param>
    /// <param name="doSomethingOnClose">metodo que se llama post video</param>
    public void ShowRewardVideoForActions(ADS_TYPE_CONTROLLER adsType, DoSomethingOnCloseAds doSomethingOnClose)
    {
        if (!mustShow)
        {
            if (doSomethingOnClose != null)
            {
                doSomethingOnClose();
            }

            return;
        }

        switch (adsType)
        {
            case ADS_TYPE_CONTROLLER.HEYZAP:


                // Unlike ShowRewardVideo, an unavailable video still runs the callback so the
                // minigame action goes on.
                if (ironsource.IsVideoRewardAvailable())
                {
                    ironsource.ShowVideoReward(doSomethingOnClose);
                }else{
                    if(doSomethingOnClose != null){
                        doSomethingOnClose();
                    }
                }

                break;

            case ADS_TYPE_CONTROLLER.CUSTOM:

                customAdsController.LoadAdVideoWithPostProcess(doSomethingOnClose);
                Singleton<ManagerAdsChronometer>.instance.chrono.Reload();

                break;
        }
    }

    public void LoadVideoReward(DoSomethingOnCloseAds doSomethingOnCloseAds)
    {
        // This path always uses IronSource.
        ADS_TYPE_CONTROLLER typeAds = ADS_TYPE_CONTROLLER.HEYZAP;
        ShowRewardVideo(typeAds, doSomethingOnCloseAds);
    }

	/// <summary>
	/// With needLimit, a limit of 20 and currentsAdsView at 20 give false even when a video is
	/// ready. Without it, only SDK availability counts.
	/// </summary>
	public bool CanWathcVideoReward(bool needLimit = false)
	{
        bool _result = false;

        if(needLimit)
        {
            _result = currentsAdsView < LIMIT_REWARDS_ADS_AVAILABLES && ironsource.IsVideoRewardAvailable();
        }else{
            _result = ironsource.IsVideoRewardAvailable();
        }
        
        return _result;
	}

	/// <summary>
	/// Cargar una propina para ganar dinero en el juego.
	/// </summary>
	/// <param name="price">Lo que se le da de reward.</param>
	/// <param name="doSomethingOnCloseAds">Callback en el cierre de anuncio.</param>
	public void LoadVideoReward_GiveCurrency(Price price, DoSomethingOnCloseAds doSomethingOnCloseAds)
    {
        // Stored before the mustShow check so GiveCurrencyAds can run it on either path.
        this.doSomethingOnCloseAds = doSomethingOnCloseAds;

        if (!mustShow)
        {
            lastPrice = price;
            GiveCurrencyAds();
            return;
        }

        // The view limit is not checked here. If no video is available, nothing is shown and
        // doSomethingOnCloseAds is not run.
        if (CanWathcVideoReward())
        {
            lastPrice = price;
            ADS_TYPE_CONTROLLER typeAds = ADS_TYPE_CONTROLLER.HEYZAP;
            // The caller's callback is wrapped by GiveCurrencyAds, which the IronSource reward
            // event runs, so currency is given only when a reward is reported.
            ShowRewardVideo(typeAds, new DoSomethingOnCloseAds(GiveCurrencyAds));
        }

		// Runs on every path past the mustShow check, whether or not a video was shown.
		Singleton<ManagerAnalitycs>.instance.IncentivedVideoPlayed(
			Analitycs_INCENTIVE_VIDEO_TYPE.CREDIT_STORE_VIDEO_REWARD,
			price.amount);
    }

    /// <summary>
    /// Listeners are told before the count is saved. ManagerAdsChronometer uses the first view,
    /// when the count becomes 1, to start the reward cooldown.
    /// </summary>
    public void IncreaseVideoRewardView()
    {
        currentsAdsView++;
        if (OnAdsRewardAvailable != null)
        {
            OnAdsRewardAvailable();
        }
        Save();
    }

    /// <summary>
    /// Called by ManagerAdsChronometer when the reward cooldown completes.
    /// </summary>
    public void ResetVideoRewards()
    {
        currentsAdsView = 0;
        if (OnAdsRewardAvailable != null)
        {
            OnAdsRewardAvailable();
        }
        Save();
    }

    string KEY_PLAYER_PREFS
    {
        get
        {
            // Prefixed with the bundle identifier so the counter is kept per app.
            return Application.bundleIdentifier + "_ManagerAds_key";
        }
    }

    public void Save()
    {
        Singleton<ManagerPlayerPrefs>.instance.SetString(KEY_PLAYER_PREFS, currentsAdsView + string.Empty);
    }

    public void Load()
    {
        LIMIT_REWARDS_ADS_AVAILABLES = Singleton<EconomyManager>.instance.adsDAO.MaxVideoRewardsAvailable();

        // A missing key reads as "0", and stored text that does not parse also falls back to 0.
        if (!int.TryParse(Singleton<ManagerPlayerPrefs>.instance.GetString(KEY_PLAYER_PREFS, "0"), out currentsAdsView))
        {
            currentsAdsView = 0;
        }

    }

    void OnReloadAdsParams()
    {
        LIMIT_REWARDS_ADS_AVAILABLES = Singleton<EconomyManager>.instance.adsDAO.MaxVideoRewardsAvailable();
    }

    #region Propinas

    /// <summary>
    /// Da dinero por ver la propina.
    /// </summary>
    public void GiveCurrencyAds()
    {
        IncreaseVideoRewardView();

        Singleton<ManagerBilling>.instance.Give(lastPrice);

        if (doSomethingOnCloseAds != null)
        {
            doSomethingOnCloseAds();
        }
    }

    #endregion
}
