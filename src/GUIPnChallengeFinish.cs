/*
 * Fills the end-of-challenge panel for four challenge kinds: gymkhana, search, radar and sprint.
 * Each kind has a completed and a failed overload, chosen by the score type passed in. Every
 * overload casts ChallengeEntryPointController.instance.challengeInfo to the matching info type,
 * writes the new, best and target values into the shared labels, and sends a ChallengeEnd
 * analytics event; only the completed overloads also log and call ReportScore. Radar and sprint
 * overloads add one instantiated row per checkpoint to their grid. Enabling the panel pauses the
 * game, plays a win or lose clip chosen by isPnWin, and binds the retry buttons to ticket balance
 * changes.
 */
using UnityEngine;
using System.Collections;

public class GUIPnChallengeFinish : MonoBehaviour
{
    /// <summary>
    /// Receives ExitChallenge(false) after the exit delay and RetryChallenge(true) through the
    /// ticket purchase callback.
    /// </summary>
    public Gui_Challenge guiChallenge;
    public GUI_ChallengeController guiChallengeController;
    /// <summary>
    /// Read only in OnEnable: true plays challengeWin, false plays challengeLose, so it has to be
    /// set before the panel is enabled to affect the clip.
    /// </summary>
    public bool isPnWin;
    public UILabel lbScore;
    /// <summary>
    /// wdRetryOn and wdRetryOff are toggled as a pair by UpdateRetryStatus, so for any whole-number
    /// ticket balance exactly one of them is active.
    /// </summary>
    public UIWidget wdRetryOn;
    public UIWidget wdRetryOff;
    public UILabel lbMaxScore;
    public UILabel lbTargetScore;

    /// <summary>
    /// Although it is a UILabel, it receives the icon text returned by
    /// GetChallengeIconFromChallengeType for the challenge kind being shown.
    /// </summary>
    public UILabel icChallenge;
    public UILabel lbMaxScoreTitle;
    public UILabel lbChallengeName;

    [Header("wdRadarScores")]
    public UIGrid wdScoreGridRadar;
    /// <summary>
    /// Prefab cloned once per radar checkpoint by InsertRadarEntry.
    /// </summary>
    public GameObject partialSpeedEntry;

    [Header("wdSprintScores")]
    public UIGrid wdScoreGridSprint;
    /// <summary>
    /// Prefab cloned once per sprint checkpoint by InsertSprintEntry; its clones are driven through
    /// the same Gui_RadarPartialSpeedEntry component as the radar rows.
    /// </summary>
    public GameObject partialTimeEntry;

    [Header("wdCrashablesScores")]
    public UIWidget wdSearchScores;
    public UILabel lbTargets;
    public UILabel lbTraps;

    [Header("wdGymkanaScores")]
    public UIWidget wdGymkanaScores;
    public UIWidget wdSpeed;
    public UIWidget wdDrift;
    public UIWidget wdJump;
    public UIWidget wdScratch;
    public UIWidget wdDestruction;
    public UIWidget wdSpin;

    public void SetValuesForChallengeCompleted(ScoreGymkhanaChallengeInfo newscore, ScoreGymkhanaChallengeInfo bestScore)
    {
        // All six skill widgets get their values first, and the checks below then hide any skill
        // whose score is zero or negative. For example, a run with drift 0 and jump 350 keeps the
        // jump row and hides the drift row.
        NGUITools.SetActive(wdGymkanaScores.gameObject, true);
        wdSpeed.GetComponent<GUIWdGymkhanaPartialResult>().SetSkillValue(newscore.speedScore);
        wdDrift.GetComponent<GUIWdGymkhanaPartialResult>().SetSkillValue(newscore.driftScore);
        wdJump.GetComponent<GUIWdGymkhanaPartialResult>().SetSkillValue(newscore.jumpScore);
        wdScratch.GetComponent<GUIWdGymkhanaPartialResult>().SetSkillValue(newscore.scratchScore);
        wdDestruction.GetComponent<GUIWdGymkhanaPartialResult>().SetSkillValue(newscore.destroyScore);
        wdSpin.GetComponent<GUIWdGymkhanaPartialResult>().SetSkillValue(newscore.barrelRollScore);

        if (newscore.speedScore <= 0)
        {
            wdSpeed.gameObject.SetActive(false);
        }

        if (newscore.driftScore <= 0)
        {
            wdDrift.gameObject.SetActive(false);
        }

        if (newscore.jumpScore <= 0)
        {
            wdJump.gameObject.SetActive(false);
        }
        
        if (newscore.scratchScore <= 0)
        {
            wdScratch.gameObject.SetActive(false);
        }

        if (newscore.destroyScore <= 0)
        {
            wdDestruction.gameObject.SetActive(false);
        }

        if (newscore.barrelRollScore <= 0)
        {
            wdSpin.gameObject.SetActive(false);
        }

        // The cast assumes the entry point currently holds a GymkhanaChallengeInfo; any other type
        // throws InvalidCastException here, after the skill widgets are set but before any label
        // is written.
        var info = (GymkhanaChallengeInfo)ChallengeEntryPointController.instance.challengeInfo;

        // N0 adds group separators and shows no decimals, using the culture from GUIUtils; for
        // example 12345 becomes 12,345 under an en-US style culture.
        lbScore.text = newscore.totalPoints.ToString("N0", Singleton<GUIUtils>.instance.ci);
        lbMaxScore.text = bestScore.totalPoints.ToString("N0", Singleton<GUIUtils>.instance.ci);
        icChallenge.text = Singleton<GUIUtils>.instance.GetChallengeIconFromChallengeType(ChallengeType.Gymkhana);
        // The title is the localized challenge-type name and the localized challengeAuxName joined
        // by " - ".
        lbChallengeName.text = Localization.Get(Singleton<GUIUtils>.instance.GetChallengeKeyFromChallengeType(ChallengeType.Gymkhana)) + " - " + Localization.Get(info.challengeAuxName);
        // The target label shows the configured minimum points in the same N0 format as the
        // scores.
        lbTargetScore.text = info.configurationInfo.minimunPoints.ToString("N0", Singleton<GUIUtils>.instance.ci);

        // The analytics event takes its score from info.scoreInfo rather than newscore, along with
        // the completed flag and the minimum points.
        Singleton<ManagerAnalitycs>.instance.ChallengeEnd(Singleton<ManagerCarLoader>.instance.selectedCarInfo.ID, info.challengeType, info.challengeID, Analitycs_CHALLENGE_EXIT_STATUS.SUCESS, info.completed, info.scoreInfo.totalPoints, info.configurationInfo.minimunPoints);

        Logger.Log("CHALLENGE", "Gymkhana newscore: " + newscore.totalPoints + ", bestScore: " + bestScore.totalPoints);
        Logger.Log("CHALLENGE", "Updating score");

        // Only completed runs report a score: the new total goes through convertToNumericFormat
        // with 0 as its second argument before ReportScore.
        Singleton<ManagerChallenge>.instance.ReportScore(info, SocialHelper.convertToNumericFormat(newscore.totalPoints, 0));
    }

    public void SetValuesForChallengeFailed(ScoreGymkhanaChallengeInfo newscore, ScoreGymkhanaChallengeInfo bestScore)
    {
        NGUITools.SetActive(wdGymkanaScores.gameObject, true);
        wdSpeed.GetComponent<GUIWdGymkhanaPartialResult>().SetSkillValue(newscore.speedScore);
        wdDrift.GetComponent<GUIWdGymkhanaPartialResult>().SetSkillValue(newscore.driftScore);
        wdJump.GetComponent<GUIWdGymkhanaPartialResult>().SetSkillValue(newscore.jumpScore);
        wdScratch.GetComponent<GUIWdGymkhanaPartialResult>().SetSkillValue(newscore.scratchScore);
        wdDestruction.GetComponent<GUIWdGymkhanaPartialResult>().SetSkillValue(newscore.destroyScore);
        wdSpin.GetComponent<GUIWdGymkhanaPartialResult>().SetSkillValue(newscore.barrelRollScore);

        if (newscore.speedScore <= 0)
        {
            wdSpeed.gameObject.SetActive(false);
        }

        if (newscore.driftScore <= 0)
        {
            wdDrift.gameObject.SetActive(false);
        }

        if (newscore.jumpScore <= 0)
        {
            wdJump.gameObject.SetActive(false);
        }

        if (newscore.scratchScore <= 0)
        {
            wdScratch.gameObject.SetActive(false);
        }

        if (newscore.destroyScore <= 0)
        {
            wdDestruction.gameObject.SetActive(false);
        }

        if (newscore.barrelRollScore <= 0)
        {
            wdSpin.gameObject.SetActive(false);
        }

        var info = (GymkhanaChallengeInfo)ChallengeEntryPointController.instance.challengeInfo;

        lbScore.text = newscore.totalPoints.ToString("N0", Singleton<GUIUtils>.instance.ci);
        lbMaxScore.text = bestScore.totalPoints.ToString("N0", Singleton<GUIUtils>.instance.ci);
        // The failed overloads set the best-score title, while the completed gymkhana overload
        // leaves lbMaxScoreTitle as it already is.
        lbMaxScoreTitle.text = Localization.Get("events_score_best");
        icChallenge.text = Singleton<GUIUtils>.instance.GetChallengeIconFromChallengeType(ChallengeType.Gymkhana);
        lbChallengeName.text = Localization.Get(Singleton<GUIUtils>.instance.GetChallengeKeyFromChallengeType(ChallengeType.Gymkhana)) + " - " + Localization.Get(info.challengeAuxName);

        lbTargetScore.text = info.configurationInfo.minimunPoints.ToString("N0", Singleton<GUIUtils>.instance.ci);

        // This matches the completed overload except that the event carries FAIL and nothing is
        // logged or reported.
        Singleton<ManagerAnalitycs>.instance.ChallengeEnd(Singleton<ManagerCarLoader>.instance.selectedCarInfo.ID, info.challengeType, info.challengeID, Analitycs_CHALLENGE_EXIT_STATUS.FAIL, info.completed, info.scoreInfo.totalPoints, info.configurationInfo.minimunPoints);
    }

    public void SetValuesForChallengeCompleted(ScoreSearchChallengeInfo newscore, ScoreSearchChallengeInfo bestScore)
    {
        var info = (SearchChallengeInfo)ChallengeEntryPointController.instance.challengeInfo;
        NGUITools.SetActive(wdSearchScores.gameObject, true);
        // Search runs show hit counts instead of skill widgets: positiveHits fill the targets
        // label and negativeHits fill the traps label.
        lbTargets.text = newscore.positiveHits.ToString();
        lbTraps.text = newscore.negativeHits.ToString();
        lbScore.text = newscore.points.ToString("N0", Singleton<GUIUtils>.instance.ci);
        lbMaxScore.text = bestScore.points.ToString("N0", Singleton<GUIUtils>.instance.ci);
        lbMaxScoreTitle.text = Localization.Get("events_score_best");

        icChallenge.text = Singleton<GUIUtils>.instance.GetChallengeIconFromChallengeType(ChallengeType.Search);
        lbChallengeName.text = Localization.Get(Singleton<GUIUtils>.instance.GetChallengeKeyFromChallengeType(ChallengeType.Search)) + " - " + Localization.Get(info.challengeAuxName);

        lbTargetScore.text = info.configurationInfo.minimunPoints.ToString("N0", Singleton<GUIUtils>.instance.ci);
        // Analytics get info.scoreInfo.points and minimunPoints, the same pair the target label is
        // built from.
        Singleton<ManagerAnalitycs>.instance.ChallengeEnd(Singleton<ManagerCarLoader>.instance.selectedCarInfo.ID, info.challengeType, info.challengeID, Analitycs_CHALLENGE_EXIT_STATUS.SUCESS, info.completed, info.scoreInfo.points, info.configurationInfo.minimunPoints);

        Logger.Log("CHALLENGE", "Search newscore: " + newscore.points + ", bestScore: " + bestScore.points);
        Logger.Log("CHALLENGE", "Updating score");

        // The search score is reported from newscore.points through the same numeric formatter
        // used for gymkhana.
        Singleton<ManagerChallenge>.instance.ReportScore(info, SocialHelper.convertToNumericFormat(newscore.points, 0));
    }

    public void SetValuesForChallengeFailed(ScoreSearchChallengeInfo newscore, ScoreSearchChallengeInfo bestScore)
    {
        var info = (SearchChallengeInfo)ChallengeEntryPointController.instance.challengeInfo;
        NGUITools.SetActive(wdSearchScores.gameObject, true);
        lbTargets.text = newscore.positiveHits.ToString();
        lbTraps.text = newscore.negativeHits.ToString();
        lbScore.text = newscore.points.ToString("N0", Singleton<GUIUtils>.instance.ci);
        lbMaxScore.text = bestScore.points.ToString("N0", Singleton<GUIUtils>.instance.ci);
        lbMaxScoreTitle.text = Localization.Get("events_score_best");
        icChallenge.text = Singleton<GUIUtils>.instance.GetChallengeIconFromChallengeType(ChallengeType.Search);
        lbChallengeName.text = Localization.Get(Singleton<GUIUtils>.instance.GetChallengeKeyFromChallengeType(ChallengeType.Search)) + " - " + Localization.Get(info.challengeAuxName);

        lbTargetScore.text = info.configurationInfo.minimunPoints.ToString("N0", Singleton<GUIUtils>.instance.ci);

        Singleton<ManagerAnalitycs>.instance.ChallengeEnd(Singleton<ManagerCarLoader>.instance.selectedCarInfo.ID, info.challengeType, info.challengeID, Analitycs_CHALLENGE_EXIT_STATUS.FAIL, info.completed, info.scoreInfo.points, info.configurationInfo.minimunPoints);
    }

    public void SetValuesForChallengeCompleted(ScoreRadarChallengeInfo newscore, ScoreRadarChallengeInfo bestScore)
    {
        var info = (RadarChallengeInfo)ChallengeEntryPointController.instance.challengeInfo;
        
        // Each checkpoint adds a new row to the radar grid; nothing here removes rows left from
        // earlier calls.
        foreach (RadarCheckpointValue item in newscore.checkpoints)
        {
            InsertRadarEntry(item.radarCheckpointname, item.speedMark);
        }
        wdScoreGridRadar.Reposition();

        // The score, best and target labels show averageSpeed values as strings returned by
        // Converter.MSToCurrentUnits rather than N0 numbers.
        lbScore.text = Converter.MSToCurrentUnits(newscore.averageSpeed);
        lbMaxScore.text = Converter.MSToCurrentUnits(bestScore.averageSpeed);
        lbMaxScoreTitle.text = Localization.Get("events_best_time");
        icChallenge.text = Singleton<GUIUtils>.instance.GetChallengeIconFromChallengeType(ChallengeType.Radar);
        lbChallengeName.text = Localization.Get(Singleton<GUIUtils>.instance.GetChallengeKeyFromChallengeType(ChallengeType.Radar)) + " - " + Localization.Get(info.challengeAuxName);

        lbTargetScore.text = "" + Converter.MSToCurrentUnits(info.configurationInfo.minimunAverageSpeed);
        // Analytics pass the stored averageSpeed and the configured minimunAverageSpeed instead of
        // point totals.
        Singleton<ManagerAnalitycs>.instance.ChallengeEnd(Singleton<ManagerCarLoader>.instance.selectedCarInfo.ID, info.challengeType, info.challengeID, Analitycs_CHALLENGE_EXIT_STATUS.SUCESS, info.completed, info.scoreInfo.averageSpeed, info.configurationInfo.minimunAverageSpeed);

        Logger.Log("CHALLENGE", "Radar newscore: " + newscore.averageSpeed + ", bestScore: " + bestScore.averageSpeed);
        Logger.Log("CHALLENGE", "Updating score");

        // The display string from MSToCurrentUnits (called with false) is parsed back to a float,
        // so the reported value matches the unit the player sees. float.Parse uses the current
        // culture, so the string's decimal separator has to be one that culture accepts or it
        // throws FormatException.
        float converted = float.Parse( Converter.MSToCurrentUnits(newscore.averageSpeed, false));
        Singleton<ManagerChallenge>.instance.ReportScore(info, SocialHelper.convertToNumericFormat(converted, 0));
    }

    public void SetValuesForChallengeFailed(ScoreRadarChallengeInfo newscore, ScoreRadarChallengeInfo bestScore)
    {
        var info = (RadarChallengeInfo)ChallengeEntryPointController.instance.challengeInfo;

        foreach (RadarCheckpointValue item in newscore.checkpoints)
        {
            InsertRadarEntry(item.radarCheckpointname, item.speedMark);
        }
        wdScoreGridRadar.Reposition();

        lbScore.text = Converter.MSToCurrentUnits(newscore.averageSpeed);
        lbMaxScore.text = Converter.MSToCurrentUnits(bestScore.averageSpeed);
        lbMaxScoreTitle.text = Localization.Get("events_best_time");
        icChallenge.text = Singleton<GUIUtils>.instance.GetChallengeIconFromChallengeType(ChallengeType.Radar);
        lbChallengeName.text = Localization.Get(Singleton<GUIUtils>.instance.GetChallengeKeyFromChallengeType(ChallengeType.Radar)) + " - " + Localization.Get(info.challengeAuxName);

        lbTargetScore.text = "" + Converter.MSToCurrentUnits(info.configurationInfo.minimunAverageSpeed);

        Singleton<ManagerAnalitycs>.instance.ChallengeEnd(Singleton<ManagerCarLoader>.instance.selectedCarInfo.ID, info.challengeType, info.challengeID, Analitycs_CHALLENGE_EXIT_STATUS.FAIL, info.completed, info.scoreInfo.averageSpeed, info.configurationInfo.minimunAverageSpeed);
    }

    /// <summary>
    /// Adds one radar checkpoint row holding the checkpoint name and its speed.
    /// </summary>
    public void InsertRadarEntry(string checkpointName, float speed)
    {
        GameObject newEntry = Instantiate(partialSpeedEntry);
        // Assigning parent directly keeps the clone's world transform, so local position and scale
        // are reset straight after to put it at the grid origin at unit scale before Reposition
        // lays the rows out.
        newEntry.transform.parent = wdScoreGridRadar.transform;
        newEntry.transform.localPosition = Vector3.zero;
        newEntry.transform.localScale = Vector3.one;

        newEntry.GetComponent<Gui_RadarPartialSpeedEntry>().UpdateSpeedLabel(checkpointName, speed);

        // Reposition runs after every insert, and the callers run it once more after their loops.
        wdScoreGridRadar.Reposition();
    }

    public void SetValuesForChallengeCompleted(ScoreSprintChallengeInfo newscore, ScoreSprintChallengeInfo bestScore)
    {
        
        var info = (SprintChallengeInfo)ChallengeEntryPointController.instance.challengeInfo;

        // Each sprint checkpoint adds a row with its partial time; earlier rows stay in the grid.
        foreach (CheckpointValue item in newscore.checkpoints)
        {
            InsertSprintEntry(item.checkpointname, item.partialtime);
        }

        wdScoreGridSprint.Reposition();
        // Times are formatted by Converter.SecondsToRaceTime, and the target label shows timeLimit
        // instead of a points minimum.
        lbScore.text = Converter.SecondsToRaceTime(newscore.time);
        lbMaxScore.text = Converter.SecondsToRaceTime(bestScore.time);
        lbMaxScoreTitle.text = Localization.Get("events_best_time");
        icChallenge.text = Singleton<GUIUtils>.instance.GetChallengeIconFromChallengeType(ChallengeType.Sprint);
        lbChallengeName.text = Localization.Get(Singleton<GUIUtils>.instance.GetChallengeKeyFromChallengeType(ChallengeType.Sprint)) + " - " + Localization.Get(info.challengeAuxName);
        lbTargetScore.text = "" + Converter.SecondsToRaceTime(info.configurationInfo.timeLimit);

        // The analytics event carries the stored time and the time limit.
        Singleton<ManagerAnalitycs>.instance.ChallengeEnd(Singleton<ManagerCarLoader>.instance.selectedCarInfo.ID, info.challengeType, info.challengeID, Analitycs_CHALLENGE_EXIT_STATUS.SUCESS, info.completed, info.scoreInfo.time, info.configurationInfo.timeLimit);

        Logger.Log("CHALLENGE", "Sprint newscore: " + newscore.time + ", bestScore: " + bestScore.time);
        Logger.Log("CHALLENGE", "Updating score");

        // Sprint scores go through convertToTimeFormat instead of the numeric formatter the other
        // completed overloads use.
        Singleton<ManagerChallenge>.instance.ReportScore(info, SocialHelper.convertToTimeFormat(newscore.time));
    }

    public void SetValuesForChallengeFailed(ScoreSprintChallengeInfo newscore, ScoreSprintChallengeInfo bestScore)
    {
        var info = (SprintChallengeInfo)ChallengeEntryPointController.instance.challengeInfo;

        foreach (CheckpointValue item in newscore.checkpoints)
        {
            InsertSprintEntry(item.checkpointname, item.partialtime);
        }

        wdScoreGridSprint.Reposition();
        lbScore.text = Converter.SecondsToRaceTime(newscore.time);
        lbMaxScore.text = Converter.SecondsToRaceTime(bestScore.time);
        lbMaxScoreTitle.text = Localization.Get("events_best_time");
        icChallenge.text = Singleton<GUIUtils>.instance.GetChallengeIconFromChallengeType(ChallengeType.Sprint);
        lbChallengeName.text = Localization.Get(Singleton<GUIUtils>.instance.GetChallengeKeyFromChallengeType(ChallengeType.Sprint)) + " - " + Localization.Get(info.challengeAuxName);
        lbTargetScore.text = "" + Converter.SecondsToRaceTime(info.configurationInfo.timeLimit);

        Singleton<ManagerAnalitycs>.instance.ChallengeEnd(Singleton<ManagerCarLoader>.instance.selectedCarInfo.ID, info.challengeType, info.challengeID, Analitycs_CHALLENGE_EXIT_STATUS.FAIL, info.completed, info.scoreInfo.time, info.configurationInfo.timeLimit);
    
    }

    public void InsertSprintEntry(string checkpointName, float partialTime)
    {
        GameObject newEntry = Instantiate(partialTimeEntry);
        newEntry.transform.parent = wdScoreGridSprint.transform;
        newEntry.transform.localPosition = Vector3.zero;
        newEntry.transform.localScale = Vector3.one;

        // The partial time goes through UpdateSpeedLabel on the same component type the radar rows
        // use.
        newEntry.GetComponent<Gui_RadarPartialSpeedEntry>().UpdateSpeedLabel(checkpointName, partialTime);

        wdScoreGridSprint.Reposition();
    }

    public void ExitChallenge()
    {
        // Exiting goes through a coroutine, so it happens after a short delay rather than at once.
        StartCoroutine(ExitCoroutine());
    }

    private IEnumerator ExitCoroutine()
    {
        // WaitForSecondsRealtime counts unscaled time, so this 0.1 s wait still ends even if
        // Time.timeScale is zero while the game is paused.
        yield return new WaitForSecondsRealtime(0.1f);
        // Passes false here; the pause panel's exit passes true.
        guiChallenge.ExitChallenge(false);
    }

    public void Retry()
    {
        // The price is a single Price of the per-challenge ticket cost in TICKET_CURRENCY, and
        // _Retry is handed to Buy as the callback rather than retrying directly.
        Singleton<ManagerBilling>.instance.Buy(_Retry, new Price[1] { new Price(Singleton<EconomyManager>.instance.challengeDAO.GetTicketsSpendByChallenge(), CurrencyType.TICKET_CURRENCY) });
    }

    private void _Retry()
    {
        // Passes true to RetryChallenge; the pause panel's mid-run retry passes false.
        guiChallenge.RetryChallenge(true);
    }

    void OnEnable()
    {
        // Gameplay is paused as soon as the panel becomes active.
        Scene2GameLogic.instance.Pause();

        // This subscription is paired with the removal in OnDisable, so a disabled panel no longer
        // reacts to balance changes.
        BillingEvents.OnCurrencyBalanceChanged += UpdateRetryStatus;

        // Both the pause and back-pause handlers point at an empty method, so those inputs do
        // nothing while this panel is up.
        guiChallengeController.guiControllerGame.SetPauseFunction(DisableBackButtonActtion);
        guiChallengeController.guiControllerGame.SetBackPauseFunction(DisableBackButtonActtion);

        // Called once directly so the retry buttons reflect the current ticket balance without
        // waiting for a change event.
        UpdateRetryStatus(CurrencyType.TICKET_CURRENCY);

        if (!isPnWin)
        {
            Singleton<GUIAudioController>.instance.PlayAudioClip(GUIAudioClip.challengeLose);
        }
        else
        {
            Singleton<GUIAudioController>.instance.PlayAudioClip(GUIAudioClip.challengeWin);
        }
    }

    void OnDisable()
    {
        BillingEvents.OnCurrencyBalanceChanged -= UpdateRetryStatus;
    }

    void UpdateRetryStatus(CurrencyType currency)
    {
        if (currency == CurrencyType.TICKET_CURRENCY)
        {
            // With a balance of 0, wdRetryOff is shown and wdRetryOn is hidden; a balance of 2
            // does the reverse. Events for other currencies are ignored.
            NGUITools.SetActive(wdRetryOff.gameObject, Singleton<ManagerBilling>.instance.GetBalance(CurrencyType.TICKET_CURRENCY) < 1);
            NGUITools.SetActive(wdRetryOn.gameObject, Singleton<ManagerBilling>.instance.GetBalance(CurrencyType.TICKET_CURRENCY) > 0);
        }
    }

    /// <summary>
    /// No-op installed as both the pause and back-pause handler in OnEnable.
    /// </summary>
    private void DisableBackButtonActtion()
    {
    }
}
