using UnityEngine;

/// <summary>
/// GUI del reto que instancia el reto: panel de inicio, HUD de tiempo y puntos, pausa y paneles de fin.
/// </summary>
public class GUI_ChallengeController : MonoBehaviour
{
    private static GUI_ChallengeController _instance;
    public static GUI_ChallengeController instance
    {
        get
        {
            if (_instance == null)
                _instance = FindObjectOfType<GUI_ChallengeController>();
            return _instance;
        }
    }

    [HideInInspector]
    public GUIControllerGame guiControllerGame;
    public Gui_Challenge guiChallengeGymkana;

    [Header("Paneles")]
    public UIWidget pnStart;
    public UIWidget wdHud;
    public GUIPnChallengePausePanel pnPause;
    public GUIPnChallengeFinish pnChallengeWin;
    public GUIPnChallengeFinish pnChallengeLose;

    [Header("Labels")]
    public UILabel lbChallengeName;
    public UILabel lbTargetScore;
    public UILabel lbTime;
    public UILabel lbPoints;
    public UILabel lbMultiplier;

    private GymkhanaChallenge challengeGymkana;

    public void InitializeGui(GymkhanaChallengeInfo challengeInfo)
    {
        guiControllerGame = GUIControllerGame.instance;

        lbChallengeName.text = Localization.Get(Singleton<GUIUtils>.instance.GetChallengeKeyFromChallengeType(challengeInfo.challengeType)) + " - " + Localization.Get(challengeInfo.challengeAuxName);
        lbTargetScore.text = challengeInfo.configurationInfo.minimunPoints.ToString("N0", Singleton<GUIUtils>.instance.ci);
        ShowStartPanel();
    }

    public void SetChallengeGymkana(GymkhanaChallenge challenge)
    {
        challengeGymkana = challenge;
        guiChallengeGymkana.challenge = challenge;
    }

    // Botón de empezar del panel de inicio
    public void StartChallenge()
    {
        NGUITools.SetActive(pnStart.gameObject, false);
        ShowHud(true);
        challengeGymkana.StartChallenge();
    }

    // También al reintentar: los paneles de fin dejan la pausa sin función
    public void ShowStartPanel()
    {
        guiControllerGame.SetPauseFunction(ShowPausePanel);
        guiControllerGame.SetBackPauseFunction(HidePausePanel);
        NGUITools.SetActive(pnPause.gameObject, false);
        NGUITools.SetActive(pnChallengeWin.gameObject, false);
        NGUITools.SetActive(pnChallengeLose.gameObject, false);
        NGUITools.SetActive(pnStart.gameObject, true);
        UpdatePoints(0, GymkanaChallengeConfiguration.multiplier);
        ShowHud(false);
    }

    // HUD del reto junto al HUD de conducción
    public void ShowHud(bool show)
    {
        NGUITools.SetActive(wdHud.gameObject, show);
        if (show)
            guiControllerGame.ShowHUD();
        else
            guiControllerGame.HideHUD();
    }

    public void UpdateTime(float seconds)
    {
        lbTime.text = Converter.SecondsToMmSs(seconds);
    }

    public void UpdatePoints(float points, float multiplier)
    {
        lbPoints.text = points.ToString("N0", Singleton<GUIUtils>.instance.ci);
        lbMultiplier.text = "x" + multiplier;
    }

    private void ShowPausePanel()
    {
        ShowHud(false);
        NGUITools.SetActive(pnPause.gameObject, true);
    }

    private void HidePausePanel()
    {
        NGUITools.SetActive(pnPause.gameObject, false);
        ShowHud(true);
    }
}
