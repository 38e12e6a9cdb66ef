using UnityEngine;

/// <summary>
/// Une los paneles del reto con el reto en curso: muestra el resultado y lleva reintentar y salir.
/// </summary>
public class Gui_Challenge : MonoBehaviour
{
    public GUI_ChallengeController guiChallengeController;
    [HideInInspector]
    public Challenge challenge;

    // Ganado: primero el trile de premios, que al cerrarse abre el panel de victoria
    public void ShowResultPanel(ScoreGymkhanaChallengeInfo newScore, bool isComplete)
    {
        ScoreGymkhanaChallengeInfo bestScore = ((GymkhanaChallengeInfo)ChallengeEntryPointController.instance.challengeInfo).scoreInfo;
        guiChallengeController.ShowHud(false);
        if (isComplete)
        {
            guiChallengeController.pnChallengeWin.SetValuesForChallengeCompleted(newScore, bestScore);
            Singleton<ManagerThimblerig>.instance.LaunchThimblerig();
        }
        else
        {
            guiChallengeController.pnChallengeLose.SetValuesForChallengeFailed(newScore, bestScore);
            NGUITools.SetActive(guiChallengeController.pnChallengeLose.gameObject, true);
        }
    }

    public void RetryChallenge(bool isFinished)
    {
        challenge.RetryChallenge(isFinished);
        guiChallengeController.ShowStartPanel();
    }

    public void ExitChallenge(bool mustSendQuitAnalitics)
    {
        challenge.ExitChallenge(mustSendQuitAnalitics);
    }
}
