/*
 * Controls the map panel. Init picks the starting selected blip from the current scene, and each
 * Show*Info method calls HideAll before opening the widget for the clicked point. FastTravel reads
 * selectedMainScene and loadChallenge, which are set by ShowChallengeInfo and the challenge
 * widget; with no scene chosen it respawns the car at the selected blip's point of interest in the
 * game scene. OnEnable and OnDestroy maintain the scene manager's mapOpen flag, and OnDisable
 * restores normal time scale when the map was opened from the radar.
 */
using UnityEngine;

public class GUIPnMapController : MonoBehaviour
{
	public GUIWdGasStation wdGasStation;
	public GUIWdFreeLocation wdFreeLocation;
	public GUIWdChallenge wdChallenge;
	public TweenAlpha wdLegendAlfa;
	/// <summary>
	/// Static, so all instances share it. It is true while an info widget is open and cleared by
	/// HideAll.
	/// </summary>
	public static bool guiOpened = false;
	/// <summary>
	/// Overwritten by ShowGasStationInfo with the point it receives.
	/// </summary>
	public PointInteractionable spawnPoint;

	public BlipsControllerMap blipsControllerMap;
	public MyPosition myPositionBlip;

	#region GUI References
	[Header("GUI References")]
	public GUIWdTopBar guiWdTopBar;
	#endregion

	public MainScene selectedMainScene
	{
		get;
		set;
	}

	public bool loadChallenge
	{
		get;
		set;
	}

	public BlipInfo selectedBlip 
	{
		get;
		set;
	}
	public BlipInfo previousSelectedBlip
	{
		get;
		set;
	}

	/// <summary>
	/// Records whether the legend is shown; ShowLegend flips it on every call.
	/// </summary>
	private bool visible;

	private void OnDisable()
	{
		if(Scene2GameLogic.instance && Scene2GameLogic.instance.mapFromRadar)
		{
			// Time scale is reset only when the map came from the radar, and the flag is then
			// cleared so a later disable leaves time scale alone.
			Time.timeScale = 1f;
			Scene2GameLogic.instance.mapFromRadar=false;
		}
	}

	private void OnEnable()
	{
		ManagerScenes.instance.mapOpen = true;
	}

	private void OnDestroy()
	{
		if(ManagerScenes.instance != null)
		{
			ManagerScenes.instance.mapOpen=false;
		}
	}

	public void Init()
	{
		// Whatever the flag held before, it ends up true.
		if(!ManagerSocial.instance.firstTimeMap)
		{
			ManagerSocial.instance.firstTimeMap = true;
		}
		
		// In the game scene the selection is left as it is. In the main menu both the current and
		// previous blips start at the garage, and in other scenes at the blip of the car's current
		// point of interest, so CloseBlipInfo returns there.
		if ( ManagerScenes.instance.GetCurrentMainScene() != MainScene.GAME ) 
		{
			if ( ManagerScenes.instance.GetCurrentMainScene() == MainScene.MAIN_MENU )
			{
				selectedBlip = blipsControllerMap.garageInfo;
				previousSelectedBlip = blipsControllerMap.garageInfo;
			}else{
				selectedBlip = blipsControllerMap.FindBlipInfoByPOIId( ManagerCarLoader.instance.currentPOIInfo.id );
				previousSelectedBlip = blipsControllerMap.FindBlipInfoByPOIId( ManagerCarLoader.instance.currentPOIInfo.id );
			}
		}
		
		guiWdTopBar.guiPnMapController = this;

		myPositionBlip.Init();
	}

	private void OnAuthenticateResult(bool success)
	{
		ManagerSocial.instance.firstTimeMap = true;
		Debug.Log("Callback received! Result Login: ############" + success);
	}

	public void HideAll()
	{
		// If the legend is shown, ShowLegend is called to play its tween back and hide it.
		if ( visible == true )
			ShowLegend ();
		
		wdGasStation.gameObject.SetActive( false );
		wdFreeLocation.gameObject.SetActive( false );
		wdChallenge.gameObject.SetActive( false );

		guiOpened =false;
		loadChallenge = false;

		ManagerScenes.instance.ClearShortcuts();

	}
	
	public void ShowGasStationInfo ( POIGasStationInfo poiInfo , PointInteractionable spawnPoint)
	{
		HideAll();
		wdGasStation.gameObject.SetActive( true );
		guiOpened=true;
		this.spawnPoint = spawnPoint;

	}
	
	public void ShowChallengeInfo ( POIChallengeInfo poiInfo )
	{
		HideAll();
		wdChallenge.gameObject.SetActive( true );
		wdChallenge.UpdateGUI(poiInfo);
		guiOpened = true;
		loadChallenge = true;

	}

	public void ShowGarageInfo ( POIGarageInfo poiInfo )
	{
		HideAll();
		wdFreeLocation.gameObject.SetActive( true );
		wdFreeLocation.UpdateGUIGarage( poiInfo );
		guiOpened = true;

	}

	public void ShowWorkshopInfo ( POIWorkshopInfo poiInfo )
	{
		HideAll();
		wdFreeLocation.gameObject.SetActive( true );
		wdFreeLocation.UpdateGUIWorkshop( poiInfo );
		guiOpened = true;

	}

	public void CloseBlipInfo()
	{
		// Returns to the blip saved by Init and then clears the saved one. Nothing else refills
		// it, so a second call sets selectedBlip to null.
		selectedBlip = previousSelectedBlip;
		previousSelectedBlip = null;
	}

	public void FastTravel()
	{
		// NONE means no destination scene was chosen, and the call falls through to BackToGame.
		if ( selectedMainScene != MainScene.NONE )
		{
			if ( selectedMainScene == MainScene.MAIN_MENU )
			{
				//go to garage
				ManagerScenes.instance.GoToGarage( ManagerCarLoader.instance.selectedCarInfo );
				// Returns early so the LoadMainScene call below is skipped for the main menu.
				return;
			}
			else if ( selectedMainScene == MainScene.GAME )
			{
				// A challenge only sets goToChallenge, and the game scene then loads like any
				// other.
				if ( loadChallenge == true )
				{
					//go to challengue
					ManagerScenes.instance.goToChallenge = true;
				}
				else
				{
					//go to world					
					ManagerAnalitycs.instance.StartGame(ManagerCarLoader.instance.selectedCarInfo.ID, ManagerCarLoader.instance.selectedCarInfo.carProgress.level);
				}
			}

			ManagerScenes.instance.LoadMainScene( selectedMainScene, true );
		}
		else
		{
			BackToGame();
		}
	}

	public void BackToGame ()
	{
		// Uses the selected blip's point of interest for the spawn position, info and rotation
		// before loading the game scene.
		POIInfo poiInfo = selectedBlip.GetPOIInfo();
		ManagerCarLoader.instance.SetSpawnPoint ( poiInfo.spawnPoint , poiInfo , poiInfo.rotation );
		ManagerScenes.instance.LoadMainScene( MainScene.GAME , true);

	}

	public void ShowLegend()
	{
		if(!visible)
		{
			wdLegendAlfa.PlayForward();
			visible = true;
		}
		else
		{
			wdLegendAlfa.PlayReverse();
			visible = false;
		}
	}
}
