/*
 * Popup that the back button can close; GoToRoulette still launches the roulette after Cancel
 * because Unity defers Destroy until the frame ends.
 */
using UnityEngine;

public class GUIWdNotifyCC: MonoBehaviour {

	void OnEnable() {
		Singleton<BackButton>.instance.AddAction(Cancel);
	}

	void OnDestroy() {
		Singleton<BackButton>.instance.RemoveAction(Cancel);
	}

	public void Cancel() {
		Destroy(gameObject);
	}

	public void GoToRoulette() {
		Cancel();
		Singleton<ManagerRoulette>.instance.LaunchRoulette();
	}


}
