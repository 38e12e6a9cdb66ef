/*
 * Displays the search-mode HUD: chronometer, minimum score and a running total built from
 * destruction stunts. Each recorded stunt spawns a partial score popup from the prefab. It also
 * adds its points, which may be negative, to the total.
 */
using UnityEngine;

public class GUIPnSearch : MonoBehaviour {
	#region Public properties
	public UILabel lbChrono;
	public UILabel lbTotalScore;
	public UILabel lbMinScore;
	public UIWidget wdScorePrefab;

	[Header("Panel de Pausa")]
	public UIPanel pnPausePanel;
	#endregion
	#region Private properties
	private Coroutine destructionCleanEntryCoroutine;
	private bool destructionCleanEntryCoroutineIsRunning;
    private CoroutineMetaData coroutineMetaDataDestroy;
    private float acumulatedPoints_Destroy;
	private float totalPoints;
	#endregion
	#region Mono methods

	#endregion
	#region Public methods
	public void UpdateChronometer(float seconds){
		lbChrono.text = Converter.SecondsToRaceTime(seconds);
	}

	public void SetMinimunScore(float points){
		lbMinScore.text = points.ToString("N0", Singleton<GUIUtils>.instance.ci);
	}

	public void ShowPauseMenu(){
		// Freezes game time when the pause panel opens. HidePauseMenu does not restore timeScale.
		Time.timeScale = 0;
		pnPausePanel.gameObject.SetActive(true);
	}

	public void HidePauseMenu(){
		pnPausePanel.gameObject.SetActive(false);
	}

	public void RegisterDestructionStunt(float points){
	}

	public void RecordDestructionStunt(float points){
        // The popup is created under this object and shows only this stunt's points, before the
        // total is clamped.
        GameObject partialScore = NGUITools.AddChild(this.gameObject, wdScorePrefab.gameObject);
        acumulatedPoints_Destroy += points;
        totalPoints += points;
        partialScore.GetComponent<GUIWdSearchPartialScore>().Init(points);
		// Negative points can pull the total below zero, so it is clamped. For example, a total of
		// 50 and a stunt of -80 give -30, which becomes 0, and the next stunt counts from there.
		if(totalPoints < 0){
			totalPoints = 0;
		}
		lbTotalScore.text = totalPoints.ToString("N0", Singleton<GUIUtils>.instance.ci);
	}

	public void TimeUP(){
		// Stops every coroutine on this component when time runs out.
		StopAllCoroutines();
	}
	#endregion
	#region Private methods

	#endregion
	#region Events and delegates

	#endregion
}
