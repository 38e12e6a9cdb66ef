/*
 * Runs the internet check popup and marks player progress as open in the roulette manager whenever
 * this panel is enabled, and clears that flag on disable. It also forwards exploration progress
 * requests to the progress widget.
 */
using UnityEngine;

public class GUIPnPlayerProgress : MonoBehaviour {

	public GUIWdProgress guiWdProgress;

    void OnEnable () {
        Singleton<ManagerTime>.instance.CheckInternetPopup();
        Singleton<ManagerRoulette>.instance.isPlayerProgressOpened = true;
    }

    void OnDisable () {
        // Unlike OnEnable, this checks that the roulette singleton is not null before clearing the
        // flag.
        if(Singleton<ManagerRoulette>.instance != null){
            Singleton<ManagerRoulette>.instance.isPlayerProgressOpened = false;
        }
    }

	public void OpenExplorationProgress () {
		guiWdProgress.ShowExplorationProgress();
	}
}
