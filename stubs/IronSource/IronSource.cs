// Stand-in for the ironSource mediation SDK (Unity plugin): ads "load" and "play" in real time, their events firing in the frame loop as the SDK's do; nothing is drawn, the banner and the interstitial shown are logged.
using System;
using System.Collections.Generic;
using UnityEngine;

public partial class IronSource
{
    const float LoadTime = 0.5f, PlayTime = 2f;
    static IronSource agent;
    public static IronSource Agent { get { return agent ?? (agent = new IronSource()); } }

    readonly List<string> units = new List<string>();
    readonly List<KeyValuePair<float, Action>> due = new List<KeyValuePair<float, Action>>();
    bool rewardedReady, interstitialReady, bannerLoaded, bannerShown;

    IronSource() { EngineLoop.FrameStarted += Tick; EngineLoop.Resetting += Drop; }
    // A restarted app gets a fresh SDK.
    void Drop()
    {
        EngineLoop.FrameStarted -= Tick; EngineLoop.Resetting -= Drop; agent = null;
        foreach (var f in typeof(IronSourceEvents).GetFields(System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic))
            if (typeof(Delegate).IsAssignableFrom(f.FieldType)) f.SetValue(null, null);
    }
    void After(float seconds, Action a) { due.Add(new KeyValuePair<float, Action>(Time.realtimeSinceStartup + seconds, a)); }
    void Tick()
    {
        float now = Time.realtimeSinceStartup;
        var run = due.FindAll(d => d.Key <= now);
        due.RemoveAll(d => d.Key <= now);
        foreach (var d in run) d.Value();
    }

    public void init(string appKey, params string[] adUnits)
    {
        foreach (string u in adUnits)
        {
            if (units.Contains(u)) continue;
            units.Add(u);
            if (u == IronSourceAdUnits.REWARDED_VIDEO) LoadRewardedVideo();
        }
    }
    public void validateIntegration() { Debug.Log("IronSource integration: initialized ad units [" + string.Join(", ", units) + "]"); }
    public void onApplicationPause(bool isPaused) { }

    void LoadRewardedVideo() { After(LoadTime, () => { rewardedReady = true; IronSourceEvents.RewardedAvailability(true); }); }
    public bool isRewardedVideoAvailable() { return rewardedReady; }
    public void showRewardedVideo()
    {
        if (!rewardedReady) { After(0, () => IronSourceEvents.RewardedShowFailed(new IronSourceError("Rewarded video - no ads to show"))); return; }
        rewardedReady = false;
        After(0, () => { IronSourceEvents.RewardedAvailability(false); IronSourceEvents.RewardedStarted(); });
        After(PlayTime, () =>
        {
            IronSourceEvents.Rewarded(new IronSourcePlacement("DefaultRewardedVideo", "Virtual Item", 1));
            IronSourceEvents.RewardedClosed();
            LoadRewardedVideo();
        });
    }

    public void loadInterstitial()
    {
        After(LoadTime, () =>
        {
            if (!units.Contains(IronSourceAdUnits.INTERSTITIAL)) { IronSourceEvents.InterstitialLoadFailed(new IronSourceError("Interstitial - not initialized")); return; }
            interstitialReady = true;
            IronSourceEvents.InterstitialReady();
        });
    }
    public void showInterstitial()
    {
        if (!interstitialReady) { Debug.Log("IronSource: no interstitial ready to show"); return; }
        interstitialReady = false;
        Debug.Log("IronSource: interstitial shown");
        After(0, IronSourceEvents.InterstitialOpened);
        After(PlayTime, IronSourceEvents.InterstitialClosed);
    }

    // A loaded banner shows at once, as the SDK's does.
    public void loadBanner(IronSourceBannerSize size, IronSourceBannerPosition position)
    {
        After(LoadTime, () =>
        {
            if (!units.Contains(IronSourceAdUnits.BANNER)) { IronSourceEvents.BannerLoadFailed(new IronSourceError("Banner - not initialized")); return; }
            bannerLoaded = true;
            displayBanner();
            IronSourceEvents.BannerLoaded();
        });
    }
    public void displayBanner() { if (bannerLoaded && !bannerShown) Debug.Log("IronSource: banner shown"); bannerShown = bannerLoaded; }
    public void hideBanner() { if (bannerShown) Debug.Log("IronSource: banner hidden"); bannerShown = false; }
}

public static class IronSourceAdUnits
{
    public const string REWARDED_VIDEO = "rewardedvideo", INTERSTITIAL = "interstitial", BANNER = "banner";
}

public partial class IronSourceBannerSize
{
    public static readonly IronSourceBannerSize SMART_BANNER = new IronSourceBannerSize();
}

public enum IronSourceBannerPosition { BOTTOM }

public partial class IronSourceError
{
    readonly string description;
    public IronSourceError(string description) { this.description = description; }
    public string getDescription() { return description; }
    public override string ToString() { return description; }
}

public partial class IronSourcePlacement
{
    readonly string placementName, rewardName;
    readonly int rewardAmount;
    public IronSourcePlacement(string placementName, string rewardName, int rewardAmount) { this.placementName = placementName; this.rewardName = rewardName; this.rewardAmount = rewardAmount; }
    public override string ToString() { return placementName + " : " + rewardName + " : " + rewardAmount; }
}

public static partial class IronSourceEvents
{
    public static event Action<bool> onRewardedVideoAvailabilityChangedEvent;
    public static event Action<IronSourcePlacement> onRewardedVideoAdRewardedEvent;
    public static event Action<IronSourceError> onRewardedVideoAdShowFailedEvent, onInterstitialAdLoadFailedEvent, onBannerAdLoadFailedEvent;
    public static event Action onRewardedVideoAdStartedEvent, onRewardedVideoAdClosedEvent, onInterstitialAdRewardedEvent, onInterstitialAdReadyEvent,
        onInterstitialAdClosedEvent, onInterstitialAdOpenedEvent, onBannerAdLoadedEvent, onBannerAdClickedEvent, onBannerAdScreenPresentedEvent,
        onBannerAdScreenDismissedEvent, onBannerAdLeftApplicationEvent;

    internal static void RewardedAvailability(bool available) { onRewardedVideoAvailabilityChangedEvent?.Invoke(available); }
    internal static void Rewarded(IronSourcePlacement p) { onRewardedVideoAdRewardedEvent?.Invoke(p); }
    internal static void RewardedShowFailed(IronSourceError e) { onRewardedVideoAdShowFailedEvent?.Invoke(e); }
    internal static void RewardedStarted() { onRewardedVideoAdStartedEvent?.Invoke(); }
    internal static void RewardedClosed() { onRewardedVideoAdClosedEvent?.Invoke(); }
    internal static void InterstitialReady() { onInterstitialAdReadyEvent?.Invoke(); }
    internal static void InterstitialLoadFailed(IronSourceError e) { onInterstitialAdLoadFailedEvent?.Invoke(e); }
    internal static void InterstitialOpened() { onInterstitialAdOpenedEvent?.Invoke(); }
    internal static void InterstitialClosed() { onInterstitialAdClosedEvent?.Invoke(); }
    internal static void BannerLoaded() { onBannerAdLoadedEvent?.Invoke(); }
    internal static void BannerLoadFailed(IronSourceError e) { onBannerAdLoadFailedEvent?.Invoke(e); }
}
