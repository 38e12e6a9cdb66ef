/*
 * Switches the main-menu scene between the menu panel and the garage panel, and hands off to the
 * game scene. Start sets the localization language and initializes the garage car manager. It then
 * opens the garage if the scene manager flagged a car-details visit, and the main menu otherwise.
 * Every screen change first calls HideAll, which turns off Menu, Garage and the player-settings
 * panel, then enables its target and registers the matching back-button action. A lazily found
 * static instance lets other widgets call into this controller.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Purchasing;

public class GUIControllerMainMenu : MonoBehaviour {

	public bool isGarageEnable { get { return Garage.activeSelf; } }
	public bool isMenuEnable { get { return Menu.activeSelf; } }
	public GameObject Menu;
	public GameObject Garage;
	public GameObject PersistentElements;
	public UIPanel pnPlayerSettings;
	public UIPanel pnPopUpCloseApplication;

	static GUIControllerMainMenu _instance;
	/// <summary>
	/// The scene is searched on first read and again whenever the cached reference compares equal
	/// to null, for example after its object is destroyed.
	/// </summary>
	public static GUIControllerMainMenu instance {	get { if(_instance == null) _instance = GameObject.FindObjectOfType<GUIControllerMainMenu>(); return _instance; } }
	public GarageCarsManager garageCarsManager;
    [HideInInspector] public bool pnMissionsOpenIsOpen;


	void Awake(){
		// Time.timeScale is static and survives scene loads, so it is set back to 1 here in case a
		// previous scene left another value.
		Time.timeScale = 1;
	}
	
	void Start(){
        
		Localization.language = Singleton<ManagerPlayerSettigns>.instance.language.ToString();
		garageCarsManager.Initialize ();

		garageCarsManager.SetCarButtonActive(false);

		// The flag is cleared before use, so the shortcut fires once per time it is set.
		if (Singleton<ManagerScenes>.instance.goToCarDetails) {
			Singleton<ManagerScenes>.instance.goToCarDetails = false;
			CarInfo carInfo = Singleton<ManagerCarInfo>.instance.GetCarInfoById(Singleton<ManagerScenes>.instance.idCarToShow);
			// This goes through GoToGarage, so the ad gate applies here too.
			GoToGarageShortcut(carInfo);
		} else {
            GoToMainMenu();
		}
	}

	public void RegisterBackButtonAction(){
		// Registration is skipped when no BackButton singleton exists.
		if (Singleton<BackButton>.instance != null) {
			Singleton<BackButton>.instance.AddAction (BackButtonAction);
		}
	}

	void BackButtonAction(){
		pnPopUpCloseApplication.gameObject.SetActive (true);
	}
	
	void HideAll(){
		Menu.SetActive(false);
        Garage.SetActive(false);
		pnPlayerSettings.gameObject.SetActive(false);
	}

	public void GoToGarage(){

		// When remote configuration enables this ad placement, the garage opens from the ad
		// manager's callback; otherwise it opens at once.
		if (Singleton<RemoteConfiguration>.instance.adplacementMenuToGarage) {
			Singleton<ManagerAdsChronometer>.instance.LoadAdsPreviewForActions (_GoToGarageCallback);
		} else {
			_GoToGarageCallback();
		}
	}
	public void _GoToGarageCallback(){
		HideAll();
		Garage.SetActive(true);
		garageCarsManager.SetCarButtonActive(true);
		garageCarsManager.UpdagetGUI();
		Singleton<ManagerRateUs>.instance.LoadRatePopUp();
		// After this, the back button returns to the main menu instead of offering to close the
		// app.
		Singleton<BackButton>.instance.AddAction(GoToMainMenu);
	}

	public void GoToGarageAfterDailyReward(int carID){
		StartCoroutine(LaunchGarageAfterDailyRewardCoroutine(carID));

	}
	/// <summary>
	/// Between HideAll and re-enabling the garage, none of the three panels is active for five
	/// seconds of scaled game time.
	/// </summary>
	IEnumerator LaunchGarageAfterDailyRewardCoroutine(int carID){
		garageCarsManager.ShowCarWithID(carID);
		HideAll();
		Singleton<ManagerCarLoader>.instance.selectedCarInfo.Unlock();
		yield return new WaitForSeconds(5f);
		Garage.SetActive(true);
		garageCarsManager.SetCarButtonActive(true);
		garageCarsManager.UpdagetGUI();
		Singleton<BackButton>.instance.AddAction(GoToMainMenu);		
	}

	public void GoToCarFromDaily(int carID){
		garageCarsManager.ShowCarWithID(carID);
		HideAll();
		// Deactivating and reactivating the top bar around the garage switch re-runs its Unity
		// OnDisable and OnEnable handlers.
		GUIWdTopBar.instance.gameObject.SetActive(false);
		Garage.SetActive(true);
		garageCarsManager.SetCarButtonActive(true);
		garageCarsManager.UpdagetGUI();
		GUIWdTopBar.instance.gameObject.SetActive(true);
		Singleton<BackButton>.instance.AddAction(GoToMainMenu);
		
	}
	public void GoToGarageShortcut(CarInfo carInfo){
		GoToGarage();
	}

	public void GoToGame(){

		Singleton<ManagerCarLoader>.instance.selectedCarInfo = Singleton<ManagerCarInfo>.instance.cars[0];
		// The car actually sent to the game is the one selected in the garage controller component
		// on the Garage object.
		Singleton<ManagerCarLoader>.instance.selectedCarInfo = Garage.GetComponent<GUIControllerGarage>().GetSelectedCarInfo();

		// The player spawns at the garage point of interest, using its spawn position and
		// rotation.
		Singleton<ManagerCarLoader>.instance.lastPointInteractionable = new PointInteractionable ();
		Singleton<ManagerCarLoader>.instance.lastPointInteractionable.position = Singleton<ManagerPOIInfo>.instance.poisGarage.spawnPoint;
		Singleton<ManagerCarLoader>.instance.lastPointInteractionable.rotation = Singleton<ManagerPOIInfo>.instance.poisGarage.rotation;

		// Challenge data is cleared so the game scene is not told to start a challenge.
		Singleton<ManagerScenes>.instance.challengeInfo = null;
		Singleton<ManagerScenes>.instance.goToChallenge = false;

		Singleton<ManagerAnalitycs>.instance.StartGame(Singleton<ManagerCarLoader>.instance.selectedCarInfo.ID, Singleton<ManagerCarLoader>.instance.selectedCarInfo.carProgress.level );
		Singleton<ManagerScenes>.instance.LoadMainScene(MainScene.GAME);

	}

	public void GoToMainMenu(){

		HideAll();
		// The garage car manager is reinitialized on every return to the menu, not only at Start.
		garageCarsManager.Initialize ();
		garageCarsManager.SetCarButtonActive(false);
		Menu.SetActive(true);
		RegisterBackButtonAction ();
		// The daily reward panel is loaded on each return to the menu.
		Singleton<ManagerDailyReward>.instance.LoadPanel();
	}


	public void GoToOffer(){
		Singleton<ManagerCreditStore>.instance.LoadCreditStore ();
		Singleton<ManagerAnalitycs>.instance.IAPStoreAccess(Analitycs_ACCESS_ATRIBUTION_TYPE.OFFER_SHOW);
	}


	public void AuxCartas(){
		Singleton<ManagerThimblerig>.instance.LaunchThimblerig ();
	}
	public void AuxGacha(){
		Singleton<ManagerGacha>.instance.LaunchGacha ();
	}
    public void GoToDailyRewards(){
		Singleton<ManagerDailyReward>.instance.LaunchDailyReward ();
	}
}
