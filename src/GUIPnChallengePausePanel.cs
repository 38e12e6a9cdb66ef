/*
 * Pause menu shown during a challenge. Continue resumes play and restores the HUD; retry goes
 * through a ticket purchase and exit through a short real-time delay, both ending in
 * Gui_Challenge. The retry buttons track the ticket balance while the panel is enabled.
 */
using System.Collections;
using UnityEngine;

public class GUIPnChallengePausePanel : MonoBehaviour
{
    public Gui_Challenge guiChallenge;
    public GUI_ChallengeController gUI_ChallengeController;
    public UIWidget wdRetryOn;
    public UIWidget wdRetryOff;

    public void ContinueButton()
    {
        OnContinueButton();
		// ContinueButton also re-registers the game's OnPause with the back button, whereas
		// OnContinueButton alone only resumes play and hides the panel.
		Singleton<BackButton>.instance.AddAction(gUI_ChallengeController.guiControllerGame.OnPause);
    }

    public void OnContinueButton()
    {
        Scene2GameLogic.instance.EndPause();
        gameObject.SetActive(false);
        gUI_ChallengeController.ShowHud(true);
    }

    public void RetryButton()
    {
        Singleton<ManagerBilling>.instance.Buy(_Retry, new Price[1] { new Price(Singleton<EconomyManager>.instance.challengeDAO.GetTicketsSpendByChallenge(), CurrencyType.TICKET_CURRENCY) });
    }

    public void RetryButtonBeforeFinish()
    {
        // The mid-run retry buys at the same ticket price but calls RetryChallenge(false) instead
        // of true.
        Singleton<ManagerBilling>.instance.Buy(_RetryBeforeFinish, new Price[1] { new Price(Singleton<EconomyManager>.instance.challengeDAO.GetTicketsSpendByChallenge(), CurrencyType.TICKET_CURRENCY) });
    }

    private void _Retry()
    {
        guiChallenge.RetryChallenge(true);
    }

    private void _RetryBeforeFinish()
    {
        guiChallenge.RetryChallenge(false);
    }

    public void ExitButton()
    {
        StartCoroutine(ExitCoroutine());
    }

    private IEnumerator ExitCoroutine()
    {
        // The wait uses unscaled time, so it still ends when the time scale is zero.
        yield return new WaitForSecondsRealtime(0.1f);
        guiChallenge.ExitChallenge(true);
    }

    private void OnEnable()
    {
        BillingEvents.OnCurrencyBalanceChanged += UpdateRetryStatus;
        UpdateRetryStatus(CurrencyType.TICKET_CURRENCY);
    }

    private void OnDisable()
    {
        BillingEvents.OnCurrencyBalanceChanged -= UpdateRetryStatus;
    }

    void UpdateRetryStatus(CurrencyType currency)
    {
        if (currency == CurrencyType.TICKET_CURRENCY)
        {
            // A balance of zero shows the off widget, and any positive balance shows the on
            // widget.
            NGUITools.SetActive(wdRetryOff.gameObject, Singleton<ManagerBilling>.instance.GetBalance(CurrencyType.TICKET_CURRENCY) < 1);
            NGUITools.SetActive(wdRetryOn.gameObject, Singleton<ManagerBilling>.instance.GetBalance(CurrencyType.TICKET_CURRENCY) > 0);
        }
    }
}
