/*
 * Times automatic ads and the rewarded-view cooldown with two ChronometerItemsController
 * instances, whose state is saved under keys built from the bundle identifier. LoadAdsPreview and
 * its ForActions variant show an ad only when the main chronometer reports one is due. They choose
 * IronSource or custom by a weighted random pick using percentages from AdsPlayerManager, then
 * restart the chronometer. For starter-pack bundles, the call that brings the saved count to 3
 * forces a custom ad. The second chronometer starts on the first rewarded view, and when it
 * completes it resets ManagerAds's reward count.
 */
using UnityEngine;

public class ManagerAdsChronometer : Singleton<ManagerAdsChronometer>, ITimeable {

    [SerializeField]
    public ChronometerItemsController chrono;

    /// <summary>
    /// Cooldown window for rewarded views. When it completes, the view count is reset.
    /// </summary>
    public ChronometerItemsController chronoTimeBetweenRewardVideo;

    /// <summary>
    /// Weight for IronSource (index 0) in the random pick.
    /// </summary>
    public int countHeizapAds
    {
        get
        {
            return Singleton<AdsPlayerManager>.instance.percentageHeizap;
        }
    }

    public int countPurchaseAds
    {
        get
        {
            return Singleton<AdsPlayerManager>.instance.percentagePurchase;
        }
    }

    /// <summary>
    /// Saved count of ad previews made while a starter-pack bundle is active.
    /// </summary>
    private int timesShowed;

    void OnEnable()
    {
        AutoLoad.OnAutoLoadSignal += Load;
        ManagerPlayerPrefs.OnStopSave += OnStopSave;
        ManagerAds.OnAdsRewardAvailable += OnAdsRewardAvailable;
        AdsDAO.OnReloadAdsParams += OnReloadAdsParams;
    }

    void OnDisable()
    {
        AutoLoad.OnAutoLoadSignal -= Load;
        ManagerPlayerPrefs.OnStopSave -= OnStopSave;
        ManagerAds.OnAdsRewardAvailable -= OnAdsRewardAvailable;

        AdsDAO.OnReloadAdsParams -= OnReloadAdsParams;
    }

    void Start () {
        // Load also runs on the auto-load signal, which rebuilds both chronometers.
        Load();
	}

    public void LoadAdsPreview()
    {
        if (chrono.data.isAvailable)
        {
            if(Singleton<ManagerBundle>.instance.currentBundle != null && Singleton<ManagerBundle>.instance.data.isStarterPack){
                timesShowed++;
                // Counts 1 and 2 use the weighted pick, 3 forces a custom ad, and 4 onward use the
                // weighted pick again.
                if(timesShowed == 3){
                    Singleton<ManagerAds>.instance.ShowAdVideo(ADS_TYPE_CONTROLLER.CUSTOM, null);
                    chrono.Reload();
                }else{
                    ShowVideoByProbs();
                }
                Save();
            }else{
                ShowVideoByProbs();
            }
        }
    }

    void ShowVideoByProbs()
    {
        float[] probs = new float[]
        {
                countHeizapAds, countPurchaseAds
        };

        // Index 0 selects HEYZAP and any other index CUSTOM.
        int typeSelected = AxesRandom.RandomByFrecuency(probs);

        Singleton<ManagerAds>.instance.ShowAdVideo(typeSelected == 0 ? ADS_TYPE_CONTROLLER.HEYZAP : ADS_TYPE_CONTROLLER.CUSTOM, null);
        // Restarted even when ShowAdVideo skipped the ad, so a skipped ad still waits a full
        // interval.
        chrono.Reload();
    }

    public void LoadAdsPreviewForActions(DoSomethingOnCloseAds doSomethingOnClose)
    {
        if (chrono.data.isAvailable)
        {
            if(Singleton<ManagerBundle>.instance.currentBundle != null && Singleton<ManagerBundle>.instance.data.isStarterPack){
                timesShowed++;
                if(timesShowed == 3){
                    Singleton<ManagerAds>.instance.ShowAdVideo(ADS_TYPE_CONTROLLER.CUSTOM, doSomethingOnClose);
                    chrono.Reload();
                }else{
                    ShowVideoByProbsForActions(doSomethingOnClose);
                }
                Save();
            }else{
                ShowVideoByProbsForActions(doSomethingOnClose);
            }
        }else{
            // When no ad is due, the callback still runs so the action goes on.
            if(doSomethingOnClose != null){
                doSomethingOnClose();
            }
        }
    }

    void ShowVideoByProbsForActions(DoSomethingOnCloseAds doSomethingOnClose){
        float[] probs = new float[]
        {
                countHeizapAds, countPurchaseAds
        };

        int typeSelected = AxesRandom.RandomByFrecuency(probs);

        Singleton<ManagerAds>.instance.ShowAdVideo(typeSelected == 0 ? ADS_TYPE_CONTROLLER.HEYZAP : ADS_TYPE_CONTROLLER.CUSTOM, doSomethingOnClose);
        chrono.Reload();
    }

    public void AddTime(double timeAmount)
    {
        // Each call advances both chronometers by 1 whatever timeAmount is.
        chrono.AddTime(1);

        // A true return from the cooldown chronometer resets ManagerAds's reward count.
        if(chronoTimeBetweenRewardVideo.AddTime(1)){
            Singleton<ManagerAds>.instance.ResetVideoRewards();
        }
    }

    string KEY_PLAYER_PRFS
    {
        get
        {
            return Application.bundleIdentifier +"_ManagerAdsChronometer_key";
        }
    }

    void OnStopSave(bool mustStopToSave){
        // Passes the stop-save flag to both chronometers.
        chrono.StopSave(mustStopToSave);
        chronoTimeBetweenRewardVideo.StopSave(mustStopToSave);
    }

    public void Load()
    {
        // Both chronometers are rebuilt from current params on each load. The main one takes its
        // first delay from GetTimeFirstIntersticial, and the cooldown one gets 0.
        chrono = new ChronometerItemsController(KEY_PLAYER_PRFS, Singleton<AdsPlayerManager>.instance.secondsBetweenAds, Singleton<EconomyManager>.instance.adsDAO.GetTimeFirstIntersticial());
        chrono.Load();

        chronoTimeBetweenRewardVideo = new ChronometerItemsController(KEY_PLAYER_PRFS + "_TIME_BETWEEN_REWARD", Singleton<EconomyManager>.instance.adsDAO.VideoRewardCoolDown(), 0);
        chronoTimeBetweenRewardVideo.Load();

        // Restores the starter-pack counter so that the third-call rule holds across sessions.
        timesShowed = Singleton<ManagerPlayerPrefs>.instance.GetInt(KEY_PLAYER_PRFS + "_TIMES_SHOWED", 0);
    }

    void Save(){
        Singleton<ManagerPlayerPrefs>.instance.SetInt(KEY_PLAYER_PRFS + "_TIMES_SHOWED", timesShowed);
    }

    /// <summary>
    /// Updates the intervals in place without rebuilding the chronometers.
    /// </summary>
    void OnReloadAdsParams()
    {
        /* TIME BETWEEN ADS */
        chrono.TIME_BETWEEN_ITEMS = Singleton<AdsPlayerManager>.instance.secondsBetweenAds;
        chronoTimeBetweenRewardVideo.TIME_BETWEEN_ITEMS = Singleton<EconomyManager>.instance.adsDAO.VideoRewardCoolDown();
    }

    void OnAdsRewardAvailable()
    {
        // Starts the cooldown only on the first view after a reset. Views 2 to 20 leave it
        // running, and the reset itself reports a count of 0.
        if (Singleton<ManagerAds>.instance.currentsAdsView == 1)
        {
            chronoTimeBetweenRewardVideo.Reload();
        }
    }
}
