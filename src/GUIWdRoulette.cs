/*
 * Drives the roulette screen's buttons, countdown and scroll view from roulette controller and
 * manager events. While enabled, it subscribes to controller events for spin start, stop
 * availability, stop, prize taken and button reactivation, plus the manager's availability event.
 * It also registers closing the roulette as a back button action. The spin button and countdown
 * are shown exclusively by availability unless a spin is in progress. Button presses go to the
 * roulette controller, whose events then switch the buttons.
 */
using UnityEngine;

public class GUIWdRoulette : MonoBehaviour {

    [Header("Botones")]
    public UIWidget wdTirar;
    public UIWidget wdParar;
    public UIWidget wdGoToGarageButton;
    public UIWidget wdClaimButtons;

    [Header("Crono")]
    public UILabel lbCrono;
    public UILabel icWifi;
    public UIWidget wdCrono;

    [Header("Controlador ruleta")]
    public RouletteController ruleta;

    [Header("ScrollView ruleta")]
    public UIScrollView scrollView;
    /// <summary>
    /// Fetched in Awake, which runs before OnEnable, so it is set before DisableButtons can stop
    /// it.
    /// </summary>
    AutoScroll autoScroll;
    public GameObject limitRight;

    [Header("Elementos regulados por tutorial")]
    public UIWidget wdTutorialInfo;

    /// <summary>
    /// Set when a free spin starts and cleared when a prize is taken. While set, availability
    /// changes leave the spin button and countdown untouched.
    /// </summary>
    bool isPlaying;

	void OnEnable () {
        RouletteController.OnPrizeTaked += PrizeTaked;
        RouletteController.OnActiveButtons += EnableButtonTirar;
        RouletteController.OnTroughtFreeRoullete += DisableButtons;
        RouletteController.OnTroughtPayRoullete += DisableButtons;
        RouletteController.OnTroughtRoulleteEnableStop += EnableButtoParar;
        RouletteController.OnStopRoullete += DisableButtons;
        ManagerRoulette.OnRouletteAvaliable += OnRouletteAvaliable;

        wdGoToGarageButton.gameObject.SetActive(false);
        NGUITools.SetActive(wdCrono.gameObject, !Singleton<ManagerRoulette>.instance.isRouletteAvailable);

        NGUITools.SetActive(wdClaimButtons.gameObject, false);
        // Applies the current availability right away rather than waiting for the next
        // availability event.
        OnRouletteAvaliable();
        LoadBasicRoulette();
        Singleton<BackButton>.instance.AddAction(CloseRoulette);
    }

    void Awake(){
        autoScroll = scrollView.GetComponent<AutoScroll>();
    }

    void OnDisable () {
        RouletteController.OnPrizeTaked -= PrizeTaked;
        RouletteController.OnActiveButtons -= EnableButtonTirar;
        RouletteController.OnTroughtFreeRoullete -= DisableButtons;
        RouletteController.OnTroughtPayRoullete -= DisableButtons;
        RouletteController.OnTroughtRoulleteEnableStop -= EnableButtoParar;
        RouletteController.OnStopRoullete -= DisableButtons;
        ManagerRoulette.OnRouletteAvaliable -= OnRouletteAvaliable;

        // The back button singleton is checked for null before the action is removed.
        if(Singleton<BackButton>.instance){
            Singleton<BackButton>.instance.RemoveAction(CloseRoulette);
        }
    }

    void OnRouletteAvaliable(){
        if(isPlaying){
            return;
        }

        if(Singleton<ManagerRoulette>.instance.isRouletteAvailable){
            NGUITools.SetActive(wdTirar.gameObject, true);
            NGUITools.SetActive(wdCrono.gameObject, false);
        }else{
            NGUITools.SetActive(wdTirar.gameObject, false);
            NGUITools.SetActive(wdCrono.gameObject, true);
        }
    }

    /// <summary>
    /// Without internet, the countdown shows "--:--" and the wifi icon. Otherwise it shows the
    /// roulette chrono's time left, formatted by the converter.
    /// </summary>
    void Update () {
        if(!Singleton<ManagerTime>.instance.isInternetAvailable){
            lbCrono.text = "--:--";
            NGUITools.SetActive(icWifi.gameObject, true);
            return;
        }

        lbCrono.text = Converter.SecondsToHhMmSs(Singleton<ManagerRoulette>.instance.chronoController.data.timeLeft, false);
        NGUITools.SetActive(icWifi.gameObject, false);
    }

    /// <summary>
    /// Shows the claim buttons and ends the playing state, so availability updates apply again.
    /// </summary>
    void PrizeTaked(Prize premioGanador){
        EnableButtonsClaim();
        isPlaying = false;
    }

    void EnableButtonsClaim () {
        NGUITools.SetActive(wdClaimButtons.gameObject, true);
    }

    void EnableButtonTirar () {
        OnRouletteAvaliable();
        wdParar.gameObject.SetActive(false);
        NGUITools.SetActive(wdClaimButtons.gameObject, false);
        // Custom movement (1, 0) lets the scroll view move only horizontally; DisableButtons sets
        // (0, 0) to lock it.
        scrollView.movement = UIScrollView.Movement.Custom;
        scrollView.customMovement = new Vector2(1, 0);
        limitRight.SetActive(true);
    }

    void EnableButtoParar () {
        wdTirar.gameObject.SetActive(false);
        wdCrono.gameObject.SetActive(false);
        wdParar.gameObject.SetActive(true);
        NGUITools.SetActive(wdClaimButtons.gameObject, false);
    }

    void DisableButtons () {
        wdTirar.gameObject.SetActive(false);
        wdCrono.gameObject.SetActive(false);
        wdParar.gameObject.SetActive(false);
        NGUITools.SetActive(wdClaimButtons.gameObject, false);
        scrollView.movement = UIScrollView.Movement.Custom;
        scrollView.customMovement = new Vector2(0, 0);
        limitRight.SetActive(false);
        autoScroll.StopMovement();
    }

    /// <summary>
    /// Spins only while the manager reports the roulette available. It marks the spin as playing so
    /// that availability events cannot re-show the spin button.
    /// </summary>
    public void Tirar () {
        if(Singleton<ManagerRoulette>.instance.isRouletteAvailable){
            ruleta.TirarRuletaGratis();
            isPlaying = true;
        }
    }

    public void Claim () {
        ruleta.Claim();
    }

    public void DoubleClaim () {
        ruleta.DoubleClaim();
    }

    public void Parar () {
        ruleta.ParaRuleta();
    }

    public void LoadBasicRoulette () {
        ruleta.LoadBasica();
        // A non-null pending prize with an id above zero keeps every button disabled. A null prize
        // or an id of 0 or below restores the spin button state.
        if(Singleton<ManagerRoulette>.instance.prizeNotClaimed != null && Singleton<ManagerRoulette>.instance.prizeNotClaimed.id > 0){
            DisableButtons();
        }else{
            EnableButtonTirar();
        }
    }

    void CloseRoulette(){
        Singleton<ManagerRoulette>.instance.CloseRoulette();
    }

    public void BackButtonRoulette () {
        Singleton<BackButton>.instance.ExecuteBackButtonAction();
    }
}
