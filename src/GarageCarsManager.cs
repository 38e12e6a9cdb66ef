/*
 * Coordinates the garage showroom: it keeps one display car visible, brings it in from the start
 * point toward the stop point, and refreshes every garage widget for the shown car. Start calls
 * Initialize, which numbers the car list, sets the spawn point, and shows either the car requested
 * by the scene manager or the saved selection. Next, previous and by-id navigation each despawn
 * the current car, take a new one from the list, then call AnimateCar and UpdagetGUI. Unlock,
 * level-up and balance events refresh the requirement widgets; an unlock first plays a camera
 * animation while the GUI is hidden.
 */
using UnityEngine;
using System.Collections;

public class GarageCarsManager : MonoBehaviour
{
	// Components
	public GUIControllerGarage gUIControllerGarage;
	
	public GarageCarList carListLogic;
	
	public GarageCarRepositionBehaviour carRepositionLogic;
	
	public GarageCarMovementStateMachine carAnimationStateMachine;

	public CarButton carButton;
	
	// Fields 
	private CarDummyInfo currentCarDummyInfo;

	/// <summary>
	/// Static id of the shown car, set by HideAllButThis and read by the GUI refresh and the event
	/// handlers.
	/// </summary>
	public static int currentCarId;

	public Animator cameraAnimator;
	
	// Aux
	private int alreadyInitThisCar = -1;
	
	//
	// Methods
	//
	void OnEnable()
	{
		// Each subscription is removed in OnDisable.
		CarInfo.OnCarInfoUnlocked += OnCarInfoUnlocked;
		CarProgressController.OnCarProgressLevelUp += OnCarProgressLevelUp;
		BillingEvents.OnCurrencyBalanceChanged += OnCurrencyBalanceChanged;
	}
	
	void OnDisable()
	{
		CarInfo.OnCarInfoUnlocked -= OnCarInfoUnlocked;
		CarProgressController.OnCarProgressLevelUp -= OnCarProgressLevelUp;
		BillingEvents.OnCurrencyBalanceChanged -= OnCurrencyBalanceChanged;
	}

	// Use this for initialization
	void Start ()
	{
		Initialize();
	}
	
	public void Initialize()
	{
		// First Initialize options and variables
		carListLogic.Initialize();
		carAnimationStateMachine.Initialize();
		// Must run before any ShowCarWithID call, because cars are spawned at this point.
		carRepositionLogic.Initialize(carAnimationStateMachine.StartPoint);
		
		// Check if this is the selected car to show
		currentCarDummyInfo = carListLogic.GetCarByID(ManagerPlayerPrefs.instance.GetInt(GUIControllerGarage.KEY_SELECTED_CAR, 1));
		// The saved car (key default 1) becomes current first so that ShowCarWithID has a car to
		// despawn; a pending detail request then decides which car is actually shown.
		if(ManagerScenes.instance.goToCarDetails)
		{
			ShowCarWithID(ManagerScenes.instance.idCarToShow);
		}
		else
		{
			ShowCarWithID(currentCarDummyInfo.dummyCarStatus.carID);
		}
	}
	
	public void UpdagetGUI()
	{
		// Update info between gui elements
		CarInfo carInfo;
		// While goToCarDetails stays set, every refresh uses the requested car rather than
		// currentCarId.
		if(ManagerScenes.instance.goToCarDetails)
		{
			carInfo = ManagerCarInfo.instance.GetCarInfoById(ManagerScenes.instance.idCarToShow);
		}
		else
		{
			carInfo = ManagerCarInfo.instance.GetCarInfoById(currentCarId);
		}
		
		// Update wcurrently car ID
		gUIControllerGarage.SetCurrentCarShown(carInfo);
		
		gUIControllerGarage.guiWdCarTrunkMain.UpdateInfo(carInfo);
		gUIControllerGarage.guiWdCarProgress.UpdateInfo(carInfo);
		gUIControllerGarage.guiWdCarProgressUpgradesPerfomance.UpdateInfo(carInfo);
		gUIControllerGarage.guiWdCarProgressUpgradesTrunk.UpdateInfo(carInfo);

		for(int i = 0, length = gUIControllerGarage.wdCarLockedRequirement.Length ; i < length ; i ++){
			gUIControllerGarage.wdCarLockedRequirement[i].UpdateInfo(carInfo);
		}

		// Each grid is repositioned after its children are updated so the layout follows the new
		// contents.
		gUIControllerGarage.gridCarLockedRequirement.Reposition();

		for(int i = 0, length = gUIControllerGarage.wdUpgradeableRequirement.Length ; i < length ; i ++){
			gUIControllerGarage.wdUpgradeableRequirement[i].UpdateInfo(carInfo);
		}

		gUIControllerGarage.gridUpgradeableRequirement.Reposition();

		gUIControllerGarage.guiWdCarUpgradeController.UpdateInfo(carInfo);
		gUIControllerGarage.guiWdCarLockedRequirementHoverUpgradesButton.UpdateInfo(carInfo);
		
		//Tuto show
		ManagerTutorial.instance.CarSelectedInMainMenu(carInfo);
	}
	
	private void OnCarInfoUnlocked()
	{
		StartCoroutine(_OnCarInfoUnlocked());
	}
	
	private IEnumerator _OnCarInfoUnlocked()
	{
		// The GUI stays hidden for 3.3 s while the camera plays its unlock trigger, then the full
		// refresh runs.
		cameraAnimator.SetTrigger("unlock");
		gUIControllerGarage.HideGUIAlpha();
		yield return new WaitForSeconds(3.3f);
		gUIControllerGarage.ShowGUIAlpha();
		
		// Update info between gui elements
		UpdagetGUI();
	}
	private void OnCarProgressLevelUp(CarInfo carInfo)
	{
		// At top level the whole panel is refreshed; otherwise only the requirement widgets are
		// refreshed, for the shown car rather than the car that leveled up.
		if(carInfo.carProgress.isHighLevel()){
			UpdagetGUI();
		}else{
			CarInfo ci = ManagerCarInfo.instance.GetCarInfoById(currentCarId);
			
			for(int i = 0, length = gUIControllerGarage.wdCarLockedRequirement.Length ; i < length ; i ++){
				gUIControllerGarage.wdCarLockedRequirement[i].UpdateInfo(ci);
			}

			for(int i = 0, length = gUIControllerGarage.wdUpgradeableRequirement.Length ; i < length ; i ++){
				gUIControllerGarage.wdUpgradeableRequirement[i].UpdateInfo(ci);
			}

			gUIControllerGarage.gridCarLockedRequirement.Reposition();

			gUIControllerGarage.guiWdCarLockedRequirementHoverUpgradesButton.UpdateInfo(ci);
		}
	}

	private void OnCurrencyBalanceChanged(CurrencyType currency)
	{
		// Reads the shown car by the static id on every balance change.
		CarInfo ci = ManagerCarInfo.instance.GetCarInfoById(currentCarId);
		
		for(int i = 0, length = gUIControllerGarage.wdCarLockedRequirement.Length ; i < length ; i ++){
			gUIControllerGarage.wdCarLockedRequirement[i].UpdateInfo(ci);
		}

		for(int i = 0, length = gUIControllerGarage.wdUpgradeableRequirement.Length ; i < length ; i ++){
			gUIControllerGarage.wdUpgradeableRequirement[i].UpdateInfo(ci);
		}
		
		gUIControllerGarage.gridCarLockedRequirement.Reposition();

		gUIControllerGarage.guiWdCarLockedRequirementHoverUpgradesButton.UpdateInfo(ci);
	}

	/// <summary>
	/// Shows the car with the given ID.
	/// </summary>
	/// <param name="carID">Car ID.</param>
	public void ShowCarWithID(int carID = 1)
	{
		// Skips a repeat request for the car already shown; because of the > 0 test, ids of 0 or
		// below are never skipped.
		if(alreadyInitThisCar > 0 && alreadyInitThisCar == carID)
		{
			return;
		}
		
		HideAllButThis(carID);
	
		// The old car is despawned before the list's current entry is replaced.
		carRepositionLogic.SetCarAtDespawnPoint(currentCarDummyInfo.transform);
		currentCarDummyInfo = carListLogic.GetCarByID(carID);
		AnimateCar();

		// Update info between gui elements
		UpdagetGUI();
		
		alreadyInitThisCar = carID;
	}
	
	/// <summary>
	/// Shows the next car.
	/// </summary>
	public void ShowNextCar()
	{
		// Needs a current car; GetNextCarInList wraps past the end of the list.
		carRepositionLogic.SetCarAtDespawnPoint(currentCarDummyInfo.transform);
		currentCarDummyInfo = carListLogic.GetNextCarInList();
		AnimateCar();
		
		// Update info between gui elements
		UpdagetGUI();
	}
	
	/// <summary>
	/// Shows the previous car.
	/// </summary>
	public void ShowPreviousCar()
	{
		carRepositionLogic.SetCarAtDespawnPoint(currentCarDummyInfo.transform);
		currentCarDummyInfo = carListLogic.GetPreviousCarInList();
		AnimateCar();
		
		// Update info between gui elements
		UpdagetGUI();
	}
	
	/// <summary>
	/// Animates the car.
	/// </summary>
	private void AnimateCar()
	{
		// Hides the other cars, spawns this one active at the start point, and sets its follow
		// target to the stop point.
		carButton.carInfo = currentCarDummyInfo.dummyCarStatus.carInfo;

		HideAllButThis(currentCarDummyInfo.dummyCarStatus.carInfo.ID);
		carRepositionLogic.SetCarAtSpawnPoint(currentCarDummyInfo.transform);
		carAnimationStateMachine.GoToStopPoint(currentCarDummyInfo.followBehaviour);
		// Keeps the repeat guard in ShowCarWithID in step with next and previous navigation.
		alreadyInitThisCar = currentCarDummyInfo.dummyCarStatus.carInfo.ID;
	}
	
	public void SelectThisCar()
	{
		// Sends the shown car toward the exit point.
		carAnimationStateMachine.GoToExitPoint(currentCarDummyInfo.followBehaviour);
	}
	
	public CarDummyInfo GetCurrentCarDummyInfo()
	{
		return currentCarDummyInfo;
	}
	
	// To optimize performance because it cannot be possible to see more than one car at a time
	public void HideAllButThis(int id)
	{
		// For an unknown id FindByID returns the first car, so that car stays visible while
		// currentCarId still takes the unknown id.
		CarDummyInfo carDummyInfo = carListLogic.FindByID(id);
		
		for(int i = 0; i < carListLogic.carList.Count ; i++)
		{
			if(carDummyInfo != carListLogic.carList[i])
			{
				carRepositionLogic.SetCarAtDespawnPoint(carListLogic.carList[i].transform);
			}
		}
		
		currentCarId = id;
	}

	public void SetCarButtonActive(bool active)
	{
		carAnimationStateMachine.SetCarButtonActive(active);
	}
}
