/*
 * Holds the map's blips and looks them up by point-of-interest id. While enabled, it listens for
 * the chronometer manager's reload event and refreshes the GUI of each challenge blip when it
 * fires.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class BlipsControllerMap : MonoBehaviour {
	public BlipInfo[] blipsInfo;
	public BlipInfoGasStation[] blipsGasStation;
	public BlipInfo garageInfo;

	// Use this for initialization
	void OnEnable () {
		ManagerChallengeChronometer.OnChallengesAvailableReload += OnChallengesAvailableReload;
	}

	void OnDisable () {
		ManagerChallengeChronometer.OnChallengesAvailableReload -= OnChallengesAvailableReload;
	}
	
	public BlipInfo FindBlipInfoByPOIId(string poiId) {
		// Returns the first blip whose POI info is non-null and whose id matches exactly, or null
		// when none matches.
		return Array.Find(blipsInfo, x => x.GetPOIInfo () != null && x.GetPOIInfo ().id == poiId);
	}

	public BlipInfo GetCurrenBlipInfoPosition() {
		return FindBlipInfoByPOIId(Singleton<ManagerCarLoader>.instance.currentPOIInfo.id);
	}

	void OnGasStationCollected (string id) {
	}

	void OnChallengesAvailableReload() {
		// GetType comparison matches the exact runtime type, so subclasses of BlipChallengeInfo
		// are not included.
		BlipInfo[] blips = Array.FindAll(blipsInfo, x => x.GetType() == typeof(BlipChallengeInfo));
		for (int i = 0, l = blips.Length; i < l; i++) {
			if(blips[i] != null && (BlipChallengeInfo) blips[i] != null) {
				((BlipChallengeInfo)blips[i]).UpdateGUI();
			}
		}
	}

}
