using UnityEngine;

/// <summary>
/// Controla los EntryPoints que nos permite acceder a challenge desde la GUI 2D del juego
/// </summary>
public class GUIChallangeEntryPoint2DElement : MonoBehaviour
{
    public UILabel icTier;
    public UILabel icChallenge;
    public GameObject EntryPoint2DElementGameObject;

    /// <summary>
    /// Object que contiene la información del challenge del EntryPoint
    /// </summary>
    public ChallengeInfo challengeInfo;


    /// <summary>
    /// Se usa cuando se instancia el EntryPointe en el challenge Chronometer para ponerle la infromación referente al challenge que representan
    /// </summary>
    /// <param name="challengeInfo">Challenge info.</param>
    public void SetElementUI(ChallengeInfo challengeInfo)
    {
        // Info that fails this check is ignored, so the element keeps whatever challenge and icon
        // it had before.
        if (challengeInfo)
        {
            this.challengeInfo = challengeInfo;
            icChallenge.text = GUIUtils.instance.GetChallengeIconFromChallengeType(challengeInfo.challengeType);
            // Refresh visibility and colour now instead of waiting for the next chronometer
            // reload.
            OnChallengesAvailableReload();
        }
    }


    void OnEnable()
    {
        // Subscribe, then refresh, so an element that becomes active shows the current
        // availability. OnDisable removes the handler, so inactive elements are not updated.
        ManagerChallengeChronometer.OnChallengesAvailableReload += OnChallengesAvailableReload;
        OnChallengesAvailableReload();
    }

    void OnDisable()
    {
        ManagerChallengeChronometer.OnChallengesAvailableReload -= OnChallengesAvailableReload;
    }

    void OnChallengesAvailableReload()
    {
        if (challengeInfo != null)
        {
            // Debug mode shows every element. Otherwise the element is shown only while the
            // chronometer lists this challenge's key as available.
            if (ManagerChallenge.instance.debugChallenges || ManagerChallengeChronometer.instance.managerData.availablesChallenges.ContainsKey(challengeInfo.playerPrefsKey))
            {
                EntryPoint2DElementGameObject.gameObject.SetActive(true);
                if (!challengeInfo.completed)
                {
                    icChallenge.color = GUIUtils.instance.Negro;
                }
                else
                {
                    icChallenge.color = GUIUtils.instance.VerdePruebaJugada;
                }
            }
            else
            {
                EntryPoint2DElementGameObject.gameObject.SetActive(false);
            }
        }
        else
        {
            // Until SetElementUI assigns info, for example when OnEnable runs first, the element
            // stays hidden.
            EntryPoint2DElementGameObject.gameObject.SetActive(false);
        }
    }
}
