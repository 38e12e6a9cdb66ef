/*
 * Tracks the one-time tutorial info messages and decides when each one fires. On enable it
 * subscribes to the auto-load, trunk-full, scene-loaded and currency-balance events, rebuilds the
 * step list and loads the saved completion flags; OnDisable removes the same handlers. The garage
 * messages depend on the car last passed to CarSelectedInMainMenu and on the main menu showing its
 * garage with no menu, credit store or missions panel open. The trunk and upgrade steps are
 * launched and completed in one go, so each shows once; the second-game message is only launched
 * here, so it can appear again until something else completes it.
 */
using System.Collections.Generic;
using UnityEngine;

public class ManagerTutorial : Singleton<ManagerTutorial> {
	public bool isTutorial;
	public int indexTipsLoadingScene;
	/// <summary>
	/// Cleared before refilling in OnEnable, so repeated enables don't add steps twice; Save and
	/// Load walk this list in order.
	/// </summary>
	private List<TutorialStep> tutorials = new List<TutorialStep>();
	public bool carTrunk;

	private CarInfo carInfo;

	#region Tutorial_Messages
	[Header("Mensajes tutorial")]
	public TutorialStepInfoMessage infoFirstTimeTrunkFullInGame;
	public TutorialStepInfoMessage infoFirstTimeTrunkFullGarage;
	public TutorialStepInfoMessage infoFirstTimeCarUpgradeable;
	public TutorialStepInfoMessage info2GameMessage;
	#endregion


	#region UNITY_MONOBEHAVIOUR_METHODS
	void OnEnable() {
		AutoLoad.OnAutoLoadSignal += Load;
		CarTrunkChronometer.OnCarTrunkFull += OnCarTrunkFull;
		ManagerScenes.OnFinishedLoading += OnFinishedLoading;
		BillingEvents.OnCurrencyBalanceChanged += OnCurrencyBalanceChanged;
		tutorials.Clear();
		tutorials.Add(infoFirstTimeTrunkFullInGame);
		tutorials.Add(infoFirstTimeTrunkFullGarage);
		tutorials.Add(infoFirstTimeCarUpgradeable);
		tutorials.Add(info2GameMessage);
		Load ();
	}

	void OnDisable() {
		AutoLoad.OnAutoLoadSignal -= Load;
		CarTrunkChronometer.OnCarTrunkFull -= OnCarTrunkFull;
		ManagerScenes.OnFinishedLoading -= OnFinishedLoading;
		BillingEvents.OnCurrencyBalanceChanged -= OnCurrencyBalanceChanged;
	}
	#endregion


	#region API_METHODS
	public void CarSelectedInMainMenu(CarInfo carInfo) {
		this.carInfo = carInfo;
        // The trunk-full message takes priority: when it fires, the upgrade branch is skipped for
        // this selection.
        if (carInfo.carTrunkChronometer.IsFull() && !infoFirstTimeTrunkFullGarage.isComplete 
            && GUIControllerMainMenu.instance != null
            && GUIControllerMainMenu.instance.isGarageEnable && !GUIControllerMainMenu.instance.isMenuEnable) {
			infoFirstTimeTrunkFullGarage.LaunchStep();
			infoFirstTimeTrunkFullGarage.Complete();
        }
        else if (carInfo.carProgress.CanUpgrade() && !infoFirstTimeCarUpgradeable.isComplete
            && GUIControllerMainMenu.instance != null
            && GUIControllerMainMenu.instance.isGarageEnable && !GUIControllerMainMenu.instance.isMenuEnable && 
			!Singleton<ManagerCreditStore>.instance.isCreditStoreOpen && GUIControllerMainMenu.instance && !GUIControllerMainMenu.instance.pnMissionsOpenIsOpen) {
			infoFirstTimeCarUpgradeable.LaunchStep();
			infoFirstTimeCarUpgradeable.Complete();
        }
	}
		
	/// <summary>
	/// Any currency change re-runs the upgrade check against the car remembered from the last
	/// selection.
	/// </summary>
	void OnCurrencyBalanceChanged(CurrencyType currency) {
		CheckUpgradeable();
	}

	public void CheckUpgradeable() {
			// Same conditions as the upgrade branch in CarSelectedInMainMenu, plus a null check
			// because no car may have been selected yet.
			if (carInfo != null && carInfo.carProgress.CanUpgrade() && !infoFirstTimeCarUpgradeable.isComplete && GUIControllerMainMenu.instance != null
			&& GUIControllerMainMenu.instance.isGarageEnable && !GUIControllerMainMenu.instance.isMenuEnable &&
			!Singleton<ManagerCreditStore>.instance.isCreditStoreOpen && GUIControllerMainMenu.instance && !GUIControllerMainMenu.instance.pnMissionsOpenIsOpen) {
			infoFirstTimeCarUpgradeable.LaunchStep();
			infoFirstTimeCarUpgradeable.Complete();
		}
	}
		
	void OnCarTrunkFull() {
		if (!infoFirstTimeTrunkFullInGame.isComplete 
			&& Singleton<ManagerScenes>.instance.GetCurrentMainScene() == MainScene.GAME) {
			infoFirstTimeTrunkFullInGame.LaunchStep();
			infoFirstTimeTrunkFullInGame.Complete();
		}
	}

	void OnFinishedLoading () {
		// Shows the message only in the game scene, outside the map additive scene and outside a
		// challenge; it is not marked complete here.
		if (!info2GameMessage.isComplete 
			&& Singleton<ManagerScenes>.instance.GetCurrentMainScene() == MainScene.GAME 
			&& Singleton<ManagerScenes>.instance.GetCurrentAditiveScene() != AdvScene.MAP
			&& Singleton<ManagerScenes>.instance.challengeInfo == null) {
			info2GameMessage.LaunchStep();
		}
	}

	public void Save() {
		foreach (var item in tutorials) {
			item.Save();
		}
	}

	public void Load() {
		foreach (var item in tutorials) {
			item.Load();
		}
	}
	#endregion
}
