/*
 * Runs the pause panel. While enabled, it listens for roulette prizes, gacha availability and free
 * gacha claims. It shows the top bar and gacha badge either at once or after an ad preview, when
 * remote configuration enables the pause ad placement. Its buttons resume through
 * GUIControllerGame, return to the main menu, open the gacha or open the map.
 */
using UnityEngine;

public class GUIPnPause : MonoBehaviour {
	#region Public properties
	public GUIControllerGame guiControllerGame;
	public GUIWdTopBar guiWdTopBar;




	[Header("Boton Ruleta")]
	public UIWidget wdGachaNotification;
	#endregion
	#region Private properties
	private UIWidget[] elementsToBlock;
	#endregion
	#region Mono methods
	void OnEnable(){
		// The handlers added here are removed in OnDisable, so each enable adds them once.
		RouletteController.OnPrizeTaked += OnPrizeTaked;
		ManagerGacha.OnGachaAvaliable += EnableGachaNotification;
		GachaController.OnFreeGachaClaimed += DisableGachaNotification;
		if(Singleton<RemoteConfiguration>.instance.adplacementIngamePause){
			// _ShowPauseCallBack is passed as the callback, so the top bar appears only when the
			// ad manager invokes it.
			Singleton<ManagerAdsChronometer>.instance.LoadAdsPreviewForActions(_ShowPauseCallBack);
		}
		else{
			_ShowPauseCallBack();
		}



	}

	void OnDisable(){
		RouletteController.OnPrizeTaked -= OnPrizeTaked;
		ManagerGacha.OnGachaAvaliable -= EnableGachaNotification;
		GachaController.OnFreeGachaClaimed -= DisableGachaNotification;
	}

	void _ShowPauseCallBack(){
		NGUITools.SetActive(guiWdTopBar.gameObject, true);
        // The badge state is read from the gacha chronometer data each time the panel is shown.
        NGUITools.SetActive(wdGachaNotification.gameObject, Singleton<ManagerGacha>.instance.chronoController.data.isAvailable);
	}
	#endregion
	#region Public methods
	public void BackToMenu(){
        Singleton<ManagerAnalitycs>.instance.BackToGarage();
        Singleton<ManagerScenes>.instance.LoadMainScene(MainScene.MAIN_MENU, true);
    }

	public void Continue(){
		guiControllerGame.OnClosePause();
        // The top bar is hidden after resuming, since it was shown when the panel opened.
        NGUITools.SetActive(guiWdTopBar.gameObject, false);
    }

	public void ShowGacha(){
        GUIWdTopBar.instance.ShowGacha();
	}

	public void CrossPromo(){
		Debug.Log("CrossPromo no implementado");
	}

	public void Map(){
		// The mapOpen flag is set before loading, so repeated taps while the map is open do
		// nothing.
		if(Singleton<ManagerScenes>.instance.mapOpen){
			return;
		}
		Singleton<ManagerScenes>.instance.mapOpen = true;
		Singleton<ManagerScenes>.instance.LoadMap();
	}

	public void Offer(){
		Debug.Log("Offer no implementado");
	}
	#endregion
	#region Events and delegates
	private void OnPrizeTaked(Prize premioGanador){
	}

	private void EnableGachaNotification(){
		// Unity's null check skips the update if the widget has been destroyed.
		if(wdGachaNotification){
			NGUITools.SetActive(wdGachaNotification.gameObject, true);
		}
	}
	private void DisableGachaNotification(){
		if(wdGachaNotification){
			NGUITools.SetActive(wdGachaNotification.gameObject, false);
		}
	}
	#endregion
}
