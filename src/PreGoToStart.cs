/*
 * Waits for the cloud player prefs to finish initializing, then loads the start scene; the flag
 * makes any later signal do nothing. If the COPPA notice was already shown, it also sends
 * analytics a first-session timestamp built from UTC as day/month/year hour:minute with no zero
 * padding.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using System;
using UnityEngine;

public class PreGoToStart : MonoBehaviour {
	private bool isGoingToStart;

	#region MONOBEHAVIOUR_METHODS
	void OnEnable() {
		ManagerPlayerPrefs.OnPlayerPrefsCloudInitialized += GoToStart;
	}

	void OnDisable() {
		ManagerPlayerPrefs.OnPlayerPrefsCloudInitialized -= GoToStart;
	}
	#endregion

	private void GoToStart() {
		if(!isGoingToStart)
		{
			isGoingToStart = true;
			Singleton<ManagerScenes>.instance.LoadMainScene(MainScene.START, true);
			if (ObscuredPrefs.GetBool(ManagerPlayerPrefs.COPPA_ALREADY_SHOWED, false))
			{
				Singleton<ManagerAnalitycs>.instance.
					FirstUpdateSession(DateTime.UtcNow.Day + "/" + DateTime.UtcNow.Month + "/" + DateTime.UtcNow.Year + " " + DateTime.UtcNow.Hour + ":" + DateTime.UtcNow.Minute);
			}
		}
	}
}
