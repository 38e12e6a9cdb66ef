/*
 * Drives the loading screen shown while the main scene loads. Each frame the displayed percentage
 * eases toward 100 but stops at 98. Once the main scene has loaded and the permission flow allows
 * interaction, a first-time player gets the play button, while a returning player goes straight to
 * Close. Close shows the game UI root and tears down the loading objects.
 */
using UnityEngine;

public class SceneLoadingTutorialController : MonoBehaviour {
	public UIWidget GUILoadingTutorial;
	public UIWidget wdPlayButton;
	public UIWidget wdLoading;
	public UIWidget wdMsgLoadingContainer;

	public UILabel lbLoadPercentage;
	public UISprite spFill;
	public UISprite spFillShadow;

	private bool isPermissionInteract;
	private bool isMainSceneLoaded;

	public LoadingDestroyer loadingDestroyer;

	int percentaje;
	int percentajeNew;
	/// <summary>
	/// True only after both the scene-loaded callback and DisableLoadingElements have run; OnEnable
	/// resets both flags.
	/// </summary>
	private bool mustShowPlayButton { get { return isPermissionInteract && isMainSceneLoaded; } }

	#region UNITY_METHODS
	void OnEnable() {
		isPermissionInteract = false;
		isMainSceneLoaded = false;
		SceneMainLogic.OnSceneStartLoaded += OnMainSceneLoaded;
		ResetScene.OnResetGame += OnResetGame;

		GrantPermission.OnPermissionRequest += OnPermissionRequest;
		GrantPermission.OnPermissionCheckGranted += OnPermissionCheckGranted;
		GUIGrantPermissionPopUp.OnGrantPermissionDecline += OnGrantPermissionDecline;
	}

	void OnDisable() {
		SceneMainLogic.OnSceneStartLoaded -= OnMainSceneLoaded;
		ResetScene.OnResetGame -= OnResetGame;

		GrantPermission.OnPermissionRequest -= OnPermissionRequest;
		GrantPermission.OnPermissionCheckGranted -= OnPermissionCheckGranted;
		GUIGrantPermissionPopUp.OnGrantPermissionDecline -= OnGrantPermissionDecline;
	}

	void UpdateUIPretty() {
		if (percentajeNew + 20 > percentaje || percentajeNew > 90) {
			// The label and both fills animate from the old value by the difference; fills use
			// fractions, so going from 40 to 45 becomes 0.40 plus 0.05.
			Singleton<GUIUtils>.instance.ChangeCurrencyEffect(lbLoadPercentage, percentaje, percentajeNew - percentaje, "%", string.Empty);
			Singleton<GUIUtils>.instance.ChangeFillEffect(spFill, percentaje / 100.0f, percentajeNew / 100.0f - percentaje / 100.0f);
			Singleton<GUIUtils>.instance.ChangeFillEffect(spFillShadow, percentaje / 100.0f, percentajeNew / 100.0f - percentaje / 100.0f);
		}
	}

	void Update() {
		// Lerp covers a fraction of the remaining gap each frame: from 50 at 60 fps the factor is
		// about 0.033, which gives 51.67, truncated to 51. The clamp keeps the value at 98 or
		// below, so 100 is never shown before closing.
		percentajeNew = (int)Mathf.Lerp(percentaje, 100, Time.deltaTime * 2.0f);
		percentajeNew = Mathf.Clamp(percentajeNew, 0, 98);

		UpdateUIPretty();

		percentaje = percentajeNew;

		// comprobación de que están todos los estados obtenidos
		if(mustShowPlayButton) {
			// First-time players must press the play button; returning players close without
			// waiting for any input.
			if(!Singleton<ManagerPlayerPrefs>.instance.prefsData.isPlayedYet)
			{
				NGUITools.SetActive(wdLoading.gameObject, false);
				wdPlayButton.gameObject.SetActive(true);
			}
			else
			{
				Close();
			}
		}
	}

	void Start() {
		wdPlayButton.gameObject.SetActive(false);
		// Both branches count the permission step as done, so the play button can appear as soon
		// as the scene loads; first-time players also get the tutorial widget.
		if(!Singleton<ManagerPlayerPrefs>.instance.prefsData.isPlayedYet)
		{
			GUILoadingTutorial.gameObject.SetActive(true);
			DisableLoadingElements();
		}
		else
		{
			DisableLoadingElements();
		}
	}
	#endregion

	#region API_METHODS
	public void CloseWindow() {
		// Saves the played flag before closing, so the next load takes the returning-player path.
		Singleton<ManagerPlayerPrefs>.instance.prefsData.isPlayedYet = true;
		Singleton<ManagerPlayerPrefs>.instance.Save();
		Close();
	}
	#endregion

	#region CALLBACKS
	void OnMainSceneLoaded() {
		isMainSceneLoaded = true;
	}

	private void Close() {
		NGUITools.SetActive(SceneMainLogic.instance.uiRootGame.gameObject, true);
		loadingDestroyer.CustomDestroy();
		Destroy(gameObject);
	}

	void OnPermissionRequest(ANDROID_PERMISSIONS permission, bool state) {
		DisableLoadingElements();
	}

	void OnPermissionCheckGranted(ANDROID_PERMISSIONS permission, bool state) {
		// Only a granted external-storage check counts; other permissions or a denied state leave
		// the flags unchanged.
		if (permission == ANDROID_PERMISSIONS.WRITE_EXTERNAL_STORAGE && state)
		{
			DisableLoadingElements();
		}
	}

	void OnGrantPermissionDecline() {
		DisableLoadingElements();
	}

	private void DisableLoadingElements() {
		NGUITools.SetActive(wdMsgLoadingContainer.gameObject, false);
		isPermissionInteract = true;
	}

	private void OnResetGame() {
		// DestroyImmediate removes the controller in the same frame as the game reset.
		DestroyImmediate(gameObject);
	}
	#endregion
}
