/*
 * Drives the top bar that opens settings, gacha, missions, challenges and the credit store one at
 * a time, over the main menu or the in-game pause screen. Each panel has a flag. Its button
 * handler opens the panel when the flag is clear: it closes the roulette and every other panel
 * through HideAll, hides the pause panel, registers BackAll with the back button and clears the
 * other flags. Otherwise the handler closes the panel, then the flag flips and UpdateTopBarButtons
 * runs. OnTopBarElementOpen reports each open and close. Badges for gacha, missions and challenges
 * follow manager events that are subscribed while the bar is enabled.
 */
using UnityEngine;

public class GUIWdTopBar : MonoBehaviour
{
    [Header("Panel de testing")]
    public UIPanel pnTesting;
    public UIPanel pnTestingChallenges;
    public UIPanel pnTestingMission;

    [Header("GUI References")]
    public UIWidget wdBackButton;

    public GUIPnMapController guiPnMapController;

    public UIPanel pnSettings;
    public UIPanel pnMissions;
    public GUIPnChallengeMain pnChallengeMain;

    [Header("Pop Ups")]
    public UIPanel firstTimeDialyMissionPopUp;

    private GUIControllerGame guiControllerGame;
    private GUIControllerMainMenu guiControllerMainMenu;

    private GUIPnPause pnPause2Game;
    private UIPanel pnPopupExitApp;

    [Header("Referencia al padre")]
    public GameObject parent;

    [Header("Notificaciones")]
    public UIWidget wdGachaNotification;
    public UIWidget wdMissionsNotification;
    public UIWidget wdChallengeNotification;

    //Referencia tem potal fade
    public UIWidget wdTempFade;

    [Header("Botones topbar")]
    public UIWidget wdMissionsInactive;
    public UIWidget wdChallengesInactive;
    public UIWidget wdCreditInactive;
    public UIWidget wdGachaInactive;
    public UIWidget wdSettingsInactive;
    public UIWidget wdSettings;

    public DailyRewardsButton dailyRewardsButton;
    [HideInInspector]
    public bool rewardReadyToClaim;

    /// <summary>
    /// Each flag is true while its panel counts as open from the top bar; UpdateTopBarButtons shows
    /// the matching inactive widget while the flag is set.
    /// </summary>
    private bool flagSettings;
    private bool flagGacha;
    private bool flagMissions;
    private bool flagChallenges;
    /// <summary>
    /// Public but hidden from the inspector, so other code can read and set the credit store flag.
    /// </summary>
    [HideInInspector]
    public bool flagCreditStore;

    /// <summary>
    /// Visibility of the three desktop testing panels, flipped by the OpenTesting methods.
    /// </summary>
    private bool testingFlag;
    private bool testingChallenges;
    private bool testingMission;

    /// <summary>
    /// Raised with true when a top bar panel opens and with false when one closes through this bar;
    /// it is static, so listeners subscribe on the type.
    /// </summary>
    public delegate void TopBarElementOpenCalBack(bool isOpen);
    public static TopBarElementOpenCalBack OnTopBarElementOpen;

    /// <summary>
    /// Within this class it is raised only when ShowSettings closes the settings panel, not by
    /// BackAll or HideAll.
    /// </summary>
    public delegate void PnSettingCloseCalBack();
    public static PnSettingCloseCalBack OnPnSettingClose;

    // Singleton
    private static GUIWdTopBar _instance;
    /// <summary>
    /// Found lazily with FindObjectOfType and cached. A destroyed instance compares equal to null
    /// in Unity, so a new search runs, and null is returned if no bar exists.
    /// </summary>
    public static GUIWdTopBar instance
    {
        get {
            if (_instance == null)
            {
                _instance = FindObjectOfType<GUIWdTopBar>();
            }
            return _instance;
        }
    }

    private GUITopBarButtonColors guiTopBarButtonColors_Settings;

    //OBSERVADORES////////////////////////////////////////////////////////////////////////////////

    private void OnEnable()
    {
        // Each subscription here is removed in OnDisable, so a disabled bar gets no callbacks.
        ManagerGacha.OnGachaAvaliable += EnableGachaNotification;
        GachaController.OnFreeGachaClaimed += DisableGachaNotification;
        MissionSlot.OnMissionSlotComplete += OnMissionSlotComplete;
        MissionSlot.OnMissionSlotTimeOut += OnMissionSlotTimeOut;
        ManagerTickets.OnTicketsAvaliable += CheckTickets;

        // Badges are recomputed on enable because their events are not heard while the bar is
        // disabled. The challenge badge shows once the ticket balance reaches MAX_ITEMS_SAVED; for
        // example, a balance of 5 with a maximum of 5 shows it.
        NGUITools.SetActive(wdMissionsNotification.gameObject, Singleton<MissionsManager>.instance.MissionReadyToClaim());
        NGUITools.SetActive(wdChallengeNotification.gameObject, Singleton<ManagerBilling>.instance.GetBalance(CurrencyType.TICKET_CURRENCY) >= Singleton<ManagerTickets>.instance.MAX_ITEMS_SAVED);

        UpdateTopBarButtons();
    }

    private void OnDisable()
    {
        ManagerGacha.OnGachaAvaliable -= EnableGachaNotification;
        GachaController.OnFreeGachaClaimed -= DisableGachaNotification;
        MissionSlot.OnMissionSlotComplete -= OnMissionSlotComplete;
        MissionSlot.OnMissionSlotTimeOut -= OnMissionSlotTimeOut;
        ManagerTickets.OnTicketsAvaliable -= CheckTickets;
    }

    // ////////////////////////////////////////////////////////////
    // PUBLIC API:

    #region PUBLIC API

    private void Start()
    {
        // Only the first UI root is checked. Either controller may be absent, which leaves
        // pnPause2Game or pnPopupExitApp null, and later code tests them before use.
        guiControllerGame = UIRoot.list[0].GetComponent<GUIControllerGame>();

        if(guiControllerGame)
        {
            pnPause2Game = guiControllerGame.guiPnPause;
        }

        guiControllerMainMenu = UIRoot.list[0].GetComponent<GUIControllerMainMenu>();

        if(guiControllerMainMenu)
        {
            pnPopupExitApp = guiControllerMainMenu.pnPopUpCloseApplication;
        }

        guiTopBarButtonColors_Settings = wdSettings.GetComponent<GUITopBarButtonColors>();

        // The gacha badge starts from the chronometer's availability and afterwards follows the
        // gacha events.
        NGUITools.SetActive(wdGachaNotification.gameObject, Singleton<ManagerGacha>.instance.chronoController.data.isAvailable);
    }

    public void UpdateTopBarButtons()
    {
        // If the missions widget is missing, none of the inactive widgets are touched.
        if(wdMissionsInactive)
        {
            NGUITools.SetActive(wdMissionsInactive.gameObject, flagMissions);
        }
        else
        {
            return;
        }
        NGUITools.SetActive(wdChallengesInactive.gameObject, flagChallenges);
        NGUITools.SetActive(wdCreditInactive.gameObject, flagCreditStore);
        NGUITools.SetActive(wdGachaInactive.gameObject, flagGacha);
        NGUITools.SetActive(wdSettingsInactive.gameObject, flagSettings);
    }

    private void CheckTickets()
    {
        // Does nothing if the badge widget or the billing singleton is null.
        if(wdChallengeNotification != null && Singleton<ManagerBilling>.instance != null)
        {
            NGUITools.SetActive(wdChallengeNotification.gameObject, Singleton<ManagerBilling>.instance.GetBalance(CurrencyType.TICKET_CURRENCY) >= Singleton<ManagerTickets>.instance.MAX_ITEMS_SAVED);
        }
    }

    #endregion

    // ////////////////////////////////////////////////////////////
    // PRIVATE API:

    #region PRIVATE API

    private void BackAll()
    {
        // Registered with the back button whenever a panel opens; it clears every flag, closes all
        // panels and reports the bar as closed.
        ResetFlags();
        HideAll();
        if (OnTopBarElementOpen != null)
        {
            OnTopBarElementOpen(false);
        }
    }

    /// <summary>
    /// Closes photo mode, the daily reward wheel (only when the main menu controller exists),
    /// settings, challenges, missions, gacha, the map panels and the credit store popup. Pass true
    /// for openingRoulette to leave the roulette open. The temporary fade widget is on only while
    /// these steps run. It also restores the pause panel and hides the exit popup, so a caller that
    /// opens a panel must hide pause afterwards.
    /// </summary>
    public void HideAll(bool openingRoulette = false)
    {
        // >>>> Esconder Modo Foto
        if(GUIFreePhotoController.instance && GUIFreePhotoController.instance.inPhotoMode)
        {
            GUIFreePhotoController.instance.EndPhotoMode();
        }

        // >>>> Esconder Daily Reward Wheel
        if(GUIControllerMainMenu.instance)
        {
            Singleton<ManagerDailyReward>.instance.CloseDailyReward();
            // The daily reward close action is also dropped from the back button, so a later back
            // press does not run it again.
            Singleton<BackButton>.instance.RemoveAction(Singleton<ManagerDailyReward>.instance.CloseDailyReward);
        }

        NGUITools.SetActive(wdTempFade.gameObject, true);
        pnSettings.gameObject.SetActive(false);
        pnChallengeMain.gameObject.SetActive(false);
        pnMissions.gameObject.SetActive(false);
        Singleton<ManagerGacha>.instance.CloseGacha();

        if(!openingRoulette)
        {
            Singleton<ManagerRoulette>.instance.CloseRoulette();
        }


        if (guiPnMapController != null)
        {
            guiPnMapController.HideAll();
        }

        if(Singleton<ManagerCreditStore>.instance.pnInstantiate)
        {
            Singleton<ManagerCreditStore>.instance.pnInstantiate.GetComponent<GUIWdCreditStoreController>().CloseCreditStorePopUp();
        }

        // Turning pause back on here means closing panels in-game lands back on the pause screen.
        if (pnPause2Game)
        {
            NGUITools.SetActive(pnPause2Game.gameObject, true);
        }
        if (pnPopupExitApp)
        {
            NGUITools.SetActive(pnPopupExitApp.gameObject, false);
        }

        NGUITools.SetActive(wdTempFade.gameObject, false);
    }

    /// <summary>
    /// Clears all panel flags without closing any panel, then refreshes the inactive widgets.
    /// </summary>
    public void ResetFlags()
    {
        flagSettings = false;
        flagChallenges = false;
        flagMissions = false;
        flagGacha = false;
        flagCreditStore = false;
        UpdateTopBarButtons();
    }

    #endregion

    // ////////////////////////////////////////////////////////////
    // BUTTON HANDLERS:

    #region BUTTON HANDLERS

    public void ShowSettings()
    {
        // When the remote ad-placement flag is set, _OpenSettingsCallback is handed to the ad
        // preview loader instead of being called directly.
        if (!flagSettings)
        {
            if(Singleton<RemoteConfiguration>.instance.adplacementTopbarSettings)
            {
                Singleton<ManagerAdsChronometer>.instance.LoadAdsPreviewForActions(_OpenSettingsCallback);
            }
            else
            {
                _OpenSettingsCallback();
            }
        }
        else
        {
            // Closing path: hides settings, restores pause, drops the BackAll action and notifies
            // both the general listeners and the settings-close listeners.
            pnSettings.gameObject.SetActive(false);

            if (pnPause2Game)
            {
                NGUITools.SetActive(pnPause2Game.gameObject, true);
            }

            Singleton<BackButton>.instance.RemoveAction(BackAll);

            if (OnTopBarElementOpen != null)
            {
                OnTopBarElementOpen(false);
            }

            if (OnPnSettingClose != null)
            {
                OnPnSettingClose();
            }
        }

        // The flag flips here, when the click is handled, whether or not the loader has run
        // _OpenSettingsCallback yet; the callback itself does not set it.
        flagSettings = !flagSettings;
        UpdateTopBarButtons();
    }
    private void _OpenSettingsCallback()
    {
        // Shared opening steps for settings; the roulette is closed explicitly before HideAll,
        // which would also close it.
        Singleton<ManagerRoulette>.instance.CloseRoulette();

        HideAll();

        //Show pn
        pnSettings.gameObject.SetActive(true);

        //Hide Pause
        if (pnPause2Game)
        {
            NGUITools.SetActive(pnPause2Game.gameObject, false);
        }

        if (pnSettings.gameObject.activeSelf)
            Singleton<BackButton>.instance.AddAction(BackAll);

        // Other flags are cleared, but the inactive widgets are refreshed by ShowSettings, not
        // here.
        flagChallenges = false;
        flagMissions = false;
        flagGacha = false;
        flagCreditStore = false;

        if (OnTopBarElementOpen != null)
        {
            OnTopBarElementOpen(true);
        }
    }

    //////////////////////////////////////////////////////////////////////////////

    public void ShowGacha()
    {
        if (!flagGacha)
        {
            // Gated by the same remote flag as settings.
            if(Singleton<RemoteConfiguration>.instance.adplacementTopbarSettings)
            {
                Singleton<ManagerAdsChronometer>.instance.LoadAdsPreviewForActions(_ShowGachaCallback);
            }
            else
            {
                _ShowGachaCallback();
            }
        }
        else
        {
            // The closing path mirrors settings but only closes the gacha, and it does not raise
            // OnPnSettingClose.
            Singleton<ManagerGacha>.instance.CloseGacha();

            if (pnPause2Game)
            {
                NGUITools.SetActive(pnPause2Game.gameObject, true);
            }

            Singleton<BackButton>.instance.RemoveAction(BackAll);

            if (OnTopBarElementOpen != null)
            {
                OnTopBarElementOpen(false);
            }
        }

        flagGacha = !flagGacha;
        UpdateTopBarButtons();
    }
    private void _ShowGachaCallback()
    {
        Singleton<ManagerRoulette>.instance.CloseRoulette();

        HideAll();
        Singleton<ManagerGacha>.instance.LaunchGacha();

        //Hide Pause
        if (pnPause2Game)
        {
            NGUITools.SetActive(pnPause2Game.gameObject, false);
        }

        // BackAll is registered only if the gacha panel exists and is active after LaunchGacha.
        if (Singleton<ManagerGacha>.instance.pnGacha && Singleton<ManagerGacha>.instance.pnGacha.gameObject.activeSelf)
            Singleton<BackButton>.instance.AddAction(BackAll);

        flagChallenges = false;
        flagMissions = false;
        flagSettings = false;
        flagCreditStore = false;

        if (OnTopBarElementOpen != null)
        {
            OnTopBarElementOpen(true);
        }
    }

    //////////////////////////////////////////////////////////////////////////////

    public void ShowMissions()
    {
        // Missions and challenges open at once, without the ad preview step.
        if (!flagMissions)
        {
            Singleton<ManagerRoulette>.instance.CloseRoulette();

            HideAll();

            //Show pn
            pnMissions.gameObject.SetActive(true);

            //Hide Pause
            if (pnPause2Game)
            {
                NGUITools.SetActive(pnPause2Game.gameObject, false);
            }

            if (pnMissions.gameObject.activeSelf)
                Singleton<BackButton>.instance.AddAction(BackAll);

            flagSettings = false;
            flagChallenges = false;
            flagGacha = false;
            flagCreditStore = false;

            if (OnTopBarElementOpen != null)
            {
                OnTopBarElementOpen(true);
            }
        }
        else
        {
            if (pnMissions)
            {
                pnMissions.gameObject.SetActive(false);
            }

            //Hide Pause
            if (pnPause2Game)
            {
                NGUITools.SetActive(pnPause2Game.gameObject, true);
            }

            Singleton<BackButton>.instance.RemoveAction(BackAll);

            if (OnTopBarElementOpen != null)
            {
                OnTopBarElementOpen(false);
            }
        }

        flagMissions = !flagMissions;
        UpdateTopBarButtons();
    }

    //////////////////////////////////////////////////////////////////////////////

    public void ShowChallenges()
    {
        if (!flagChallenges)
        {
            Singleton<ManagerRoulette>.instance.CloseRoulette();

            HideAll();

            //Show pn
            pnChallengeMain.gameObject.SetActive(true);

            //Hide Pause
            if (pnPause2Game)
            {
                NGUITools.SetActive(pnPause2Game.gameObject, false);
            }

            if (pnChallengeMain.gameObject.activeSelf)
                Singleton<BackButton>.instance.AddAction(BackAll);

            flagSettings = false;
            flagMissions = false;
            flagGacha = false;
            flagCreditStore = false;

            if (OnTopBarElementOpen != null)
            {
                OnTopBarElementOpen(true);
            }
        }
        else
        {
            pnChallengeMain.gameObject.SetActive(false);

            if (pnPause2Game)
            {
                NGUITools.SetActive(pnPause2Game.gameObject, true);
            }

            Singleton<BackButton>.instance.RemoveAction(BackAll);

            if (OnTopBarElementOpen != null)
            {
                OnTopBarElementOpen(false);
            }
        }

        flagChallenges = !flagChallenges;
        UpdateTopBarButtons();
    }

    //////////////////////////////////////////////////////////////////////////////

    public void OpenCreditStore()
    {
        // HideAll runs before either branch, so it also closes an instantiated credit store popup.
        // The branch then loads the store or calls CloseCreditStore. HideAll leaves pause active,
        // and only the opening branch hides it again.
        Singleton<ManagerRoulette>.instance.CloseRoulette();

        HideAll();

        if (!flagCreditStore)
        {
            if (pnPause2Game)
            {
                NGUITools.SetActive(pnPause2Game.gameObject, false);
            }
            flagCreditStore = true;
            Singleton<ManagerCreditStore>.instance.LoadCreditStore();
            Singleton<BackButton>.instance.AddAction(BackAll);

            // Each opening logs a store access attributed to the top bar.
            Singleton<ManagerAnalitycs>.instance.IAPStoreAccess(Analitycs_ACCESS_ATRIBUTION_TYPE.TOP_BAR);

            if (OnTopBarElementOpen != null)
            {
                OnTopBarElementOpen(true);
            }
        }
        else
        {
            flagCreditStore = false;
            Singleton<ManagerCreditStore>.instance.CloseCreditStore();
            Singleton<BackButton>.instance.RemoveAction(BackAll);

            if (OnTopBarElementOpen != null)
            {
                OnTopBarElementOpen(false);
            }
        }

        // Unlike the other handlers, the credit store sets its own flag inside each branch and
        // clears the other flags in both branches.
        flagGacha = false;
        flagSettings = false;
        flagChallenges = false;
        flagMissions = false;
        UpdateTopBarButtons();
    }

    public void BackButtonClick()
    {
        // Does nothing without a back button instance; otherwise it runs the back button's action
        // and then clears all flags.
        if (Singleton<BackButton>.instance)
        {
            Singleton<BackButton> .instance.ExecuteBackButtonAction();
            ResetFlags();
        }
    }

    public void ShowLeaderBoards()
    {
        Singleton<ManagerSocial>.instance.ShowLeaderboardUI();
    }

    public void ShowHideBackbutton(bool show)
    {
        // Hiding the back button also clears every registered back action.
        NGUITools.SetActive(wdBackButton.gameObject, show);
        if (!show)
        {
            Singleton<BackButton>.instance.Clear();
        }
    }

    public void GoToGacha()
    {
        // Launches the gacha directly, leaving flags, back actions and other panels untouched.
        Singleton<ManagerGacha>.instance.LaunchGacha();
    }

    #endregion

    // ////////////////////////////////////////////////////////////
    // NOTIFICATIONS:

    #region NOTIFICATIONS

    private void OnMissionSlotTimeOut(MissionSlot slot)
    {
        // Both mission events recompute the badge from the mission manager instead of using the
        // slot passed in.
        NGUITools.SetActive(wdMissionsNotification.gameObject, Singleton<MissionsManager>.instance.MissionReadyToClaim());
    }

    private void OnMissionSlotComplete(MissionSlot slot)
    {
        NGUITools.SetActive(wdMissionsNotification.gameObject, Singleton<MissionsManager>.instance.MissionReadyToClaim());
    }

    //////////////////////////////////////////////////////////////////////////////

    #endregion

    // ////////////////////////////////////////////////////////////
    // TESTING DESKTOP:

    #region TESTING_DESKTOP

    public void OpenTestingPanel()
    {
        // The testing handlers toggle their panel from a local flag, not from the panel's current
        // active state.
        NGUITools.SetActive(pnTesting.gameObject, !testingFlag);
        testingFlag = !testingFlag;
    }

    //////////////////////////////////////////////////////////////////////////////

    public void OpenTestingChallenges()
    {
        NGUITools.SetActive(pnTestingChallenges.gameObject, !testingChallenges);
        testingChallenges = !testingChallenges;
    }

    //////////////////////////////////////////////////////////////////////////////

    public void OpenTestingMission()
    {
        NGUITools.SetActive(pnTestingMission.gameObject, !testingMission);
        testingMission = !testingMission;
    }

    #endregion

    // ////////////////////////////////////////////////////////////
    // GACHA EVENTS HANDLERS:

    private void EnableGachaNotification()
    {
        // The gacha badge handlers skip an unassigned widget.
        if(wdGachaNotification)
        {
            NGUITools.SetActive(wdGachaNotification.gameObject, true);

        }
    }

    private void DisableGachaNotification()
    {
        if (wdGachaNotification)
        {
            NGUITools.SetActive(wdGachaNotification.gameObject, false);
        }
    }

    // ////////////////////////////////////////////////////////////
    // MISSIONS:

    public void UpdateMissionsNotification(bool ready)
    {
        // Lets other code set the missions badge directly, bypassing MissionReadyToClaim.
        NGUITools.SetActive(wdMissionsNotification.gameObject, ready);
    }
}
