/*
 * Asks whether to keep the local account or take the cloud data of a different account, with the
 * back button off while shown. Keeping local sets disableCloudByConflictUser; taking cloud passes
 * the store from Init to OverriteDifferentsAccounts, so Init must run first.
 */
using UnityEngine;

public class GUIWdCloudConflictBetweenUser: MonoBehaviour {
	
	private PlayerPrefStore store;

	void OnEnable () {
		if(Singleton<BackButton>.instance != null)
			Singleton<BackButton>.instance.enabled = false;
	}
	
	void OnDisable () {
		if(Singleton<BackButton>.instance != null)
			Singleton<BackButton>.instance.enabled = true;
	}
	
	
	public void Init(PlayerPrefStore store) {
		this.store = store;
	}
	
	public void ChooseLocal() {
		Logger.Log("GUIWdCloudConflictBetweenUser", "ChooseLocal ");
		Singleton<ManagerPlayerPrefs>.instance.cloudController.disableCloudByConflictUser = true;
		DestroyImmediate(gameObject);
	}
	
	public void ChooseCloud() {
		Logger.Log("GUIWdCloudConflictBetweenUser", "ChooseCloud ");
		Singleton<ManagerPlayerPrefs>.instance.cloudController.OverriteDifferentsAccounts(store);
		DestroyImmediate(gameObject);
	}
	
}
