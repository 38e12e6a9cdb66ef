/*
 * Tutorial window that offers a car upgrade and keeps the back button disabled for as long as it
 * exists. Upgrade pays through billing and raises the car level in the purchase callback. If the
 * car is locked, already at its top level or unaffordable, the window simply closes.
 */
using UnityEngine;

public class GUIWdTutoUpgrade : MonoBehaviour {
	private CarInfo currentCarInfo;

	void OnEnable() {
		Singleton<BackButton>.instance.enabled = false;
		// Falls back to the selected car only when no car was set earlier through UpdateInfo.
		if (!currentCarInfo) currentCarInfo = Singleton<ManagerCarLoader>.instance.selectedCarInfo;
		UpdateInfo(currentCarInfo);

		Singleton<GUIAudioController>.instance.PlayAudioClip(GUIAudioClip.notification);
	}

	void OnDestroy() {
		Singleton<BackButton>.instance.enabled = true;
	}

	public void UpdateInfo(CarInfo carInfo) {
		currentCarInfo = carInfo;
	}

	public void Upgrade() {
		if (currentCarInfo.IsUnlock() && !currentCarInfo.carProgress.isHighLevel() 
			&& Singleton<ManagerBilling>.instance.CheckBalances(currentCarInfo.carProgress.progress.prices)) {
			// The window stays open until billing calls _Upgrade, which both levels the car and
			// destroys the window.
			Singleton<ManagerBilling>.instance.Buy(_Upgrade, currentCarInfo.carProgress.progress.prices);
		}
		else {
			Destroy(gameObject);
		}
	}

	private void _Upgrade() {
		currentCarInfo.carProgress.IncreaseLevel();
		Destroy(gameObject);
	}

}
