/*
 * Shows a respawn button whenever the car repositioning behaviour raises its event, and respawns
 * the selected car when the button is pressed.
 */
using UnityEngine;

public class GUIRespawnCar : MonoBehaviour {

	public UIWidget reSpawnButton;
	public TweenAlpha tweenAlpha;
	public TweenAlpha tweenAlphaIcon;
	public TweenScale tweenScale;

	void OnEnable(){
		AxesRepositionCarBehaviour.OnResSpawnEnabled += ReSpawnEnabled;
	}

	void OnDisable(){
		AxesRepositionCarBehaviour.OnResSpawnEnabled -= ReSpawnEnabled;
	}

	public void ReSpawnPlayerCar(){
		Singleton<ManagerCarLoader>.instance.selectedCarStatus.ReSpawnCar();
		// After use, the button hides itself and its tweens reset, until the event enables it
		// again.
		ReSpawnEnabled(false);
		tweenAlpha.PlayForward();
	}

	private void ReSpawnEnabled(bool enabled){

		NGUITools.SetActive(reSpawnButton.gameObject, enabled);

		if(!enabled){
			tweenScale.ResetToBeginning();
			tweenAlphaIcon.ResetToBeginning();
		}
		else{
			tweenScale.PlayForward();
			tweenAlphaIcon.PlayForward();
		}
	}
}
