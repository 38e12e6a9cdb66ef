/*
 * Two-panel tutorial window shown during a game. NextStep swaps panel one for panel two. Click
 * registers the pause-closing step on the back button, shows the pause button again, ends the
 * pause and hides the window.
 */
using UnityEngine;

public class GUIWdCompleteChallengesTutorial : MonoBehaviour {
	private GUIControllerGame guiControllerGame;

	[Header("Referencias Panel 1")]
	public UIPanel pnTutorialTrial1;
	public UISprite spCar1;
	public UISprite spCar2;

	[Header("Referencias Panel 2")]
	public UIPanel pnTutorialTrial2;
	public UISprite spCar3;

	void Start() {
		guiControllerGame = FindObjectOfType<GUIControllerGame>();
	}

	void OnEnable() {
		// All three car icons use the selected car's ID and are refreshed on every enable, so a
		// change of car is picked up.
		spCar1.spriteName = spCar3.spriteName = spCar2.spriteName =
			"CarIconAlpha_" + Singleton<ManagerCarLoader>.instance.selectedCarInfo.ID;
	}

	public void Click() {
		Singleton<BackButton>.instance.AddAction(guiControllerGame.OnClosePauseThirdStepFinished);
		NGUITools.SetActive(guiControllerGame.guiWdHUD.wdPauseButton.gameObject, true);
		Scene2GameLogic.instance.EndPause();
		gameObject.SetActive(false);
	}

	public void NextStep() {
		NGUITools.SetActive(pnTutorialTrial1.gameObject, false);
		NGUITools.SetActive(pnTutorialTrial2.gameObject, true);
	}
}
