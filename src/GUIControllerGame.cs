/*
 * Switches the in-game UI between play and pause layouts through two swappable delegates:
 * pauseFunction runs on pause and backPauseFunction runs on resume. OnPause and OnClosePause each
 * register the opposite action with the back button and tell the game logic to pause or end the
 * pause, so the back button toggles between the two. Callers can install other layouts with the
 * setters. UpdateGUIChallenge restores the free-mode pair when a challenge ends.
 */
using UnityEngine;

public class GUIControllerGame : MonoBehaviour {
	#region Public properties
	public GUIWdHUD guiWdHUD;
    public GUIPnPause guiPnPause;
    public GameObject persistenElements;
	public UIPanel pnSettings;
	#endregion
	#region Private properties
	private PauseFunctionDelegate pauseFunction;
	private BackPauseFunctionDelegate backPauseFunction;

	/// <summary>
	/// The instance is cached on first access by a scene search. If no controller exists, the
	/// getter returns null and searches again on the next call.
	/// </summary>
	private static GUIControllerGame _instance;
	public static GUIControllerGame instance{
		get{ 
			if(_instance == null){
				_instance = GameObject.FindObjectOfType<GUIControllerGame>();
			}
			return _instance;
		}
	}
	#endregion
	#region Events and delegates
	public delegate void PauseFunctionDelegate();
	public delegate void BackPauseFunctionDelegate();
	#endregion
	#region Mono methods
	/// <summary>
	/// Both delegates must be set before OnClosePause, because it invokes backPauseFunction.
	/// Calling it here puts the scene in the playing layout and arms the back button to pause.
	/// </summary>
	void Start () {
		SetPauseFreeModeFunction();
		SetBackPauseFreeModeFunction();
        OnClosePause();
    }
	#endregion
	#region Public methods
	public void SetPauseFunction(PauseFunctionDelegate pauseFunction){
		this.pauseFunction = pauseFunction;
	}
	public void SetPauseFreeModeFunction(){
		SetPauseFunction(PauseFreeMode);
	}
	
	public void SetBackPauseFunction(BackPauseFunctionDelegate backPauseFunction){
		this.backPauseFunction = backPauseFunction;
	}
	public void SetBackPauseFreeModeFunction(){
		SetBackPauseFunction(ModeGame);
	}
	
	public void OnPause(){
		pauseFunction();
		Singleton<BackButton> .instance.AddAction(OnClosePause);
		Scene2GameLogic.instance.Pause();
	}

	public void OnClosePause(){
		backPauseFunction();
		Singleton<BackButton>.instance.AddAction(OnPause);
		Scene2GameLogic.instance.EndPause();
	}

	/// <summary>
	/// Resumes the same way OnClosePause does, then registers OnPause with the back button once
	/// more.
	/// </summary>
	public void OnClosePauseThirdStepFinished(){
		OnClosePause();
		Singleton<BackButton>.instance.AddAction(OnPause);
	}
	private void PauseFreeMode(){
		guiWdHUD.gameObject.SetActive(false);
        persistenElements.gameObject.SetActive(true);
        guiPnPause.gameObject.SetActive(true);
	}

	private void ModeGame(){
		guiWdHUD.gameObject.SetActive(true);
        persistenElements.gameObject.SetActive(false);
        guiPnPause.gameObject.SetActive(false);
		// Also hides the settings panel, so resuming from the Settings layout returns straight to
		// the HUD.
		pnSettings.gameObject.SetActive(false);
	}

	public void Settings(){
		guiWdHUD.gameObject.SetActive(false);
		persistenElements.gameObject.SetActive(true);
		pnSettings.gameObject.SetActive(true);
	}

	public void HideHUD(){
		guiWdHUD.gameObject.SetActive(false);
	}

	public void ShowHUD(){
		guiWdHUD.gameObject.SetActive(true);
	}

	/// <summary>
	/// When onChallenge is true, the current delegates are kept, leaving whatever a challenge
	/// installed.
	/// </summary>
	public void UpdateGUIChallenge(bool onChallenge){
		guiWdHUD.UpdateHUDChallenge(onChallenge);
		if(!onChallenge){
			SetPauseFunction(PauseFreeMode);
			SetBackPauseFunction(ModeGame);
		}
	}



	#endregion
}
