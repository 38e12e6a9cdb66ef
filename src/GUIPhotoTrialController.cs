/*
 * Drives photo mode for the last photo entry point used in the game scene. On enable it themes the
 * title bar for a daily-mission or a normal photo and makes the back button leave photo mode.
 * Taking a screenshot hides the listed objects; OnScreenshotModeTaken then shows the photo window
 * for that entry and notifies the entry point. Saving calls back into OnScreenshoSaved, which
 * reloads the game scene and adds the save confirmation popup.
 */
using UnityEngine;

public class GUIPhotoTrialController : MonoBehaviour {
	/// <summary>
	/// Takes the first UIRoot in the list and finds its UICamera child, so at least one UIRoot with
	/// a camera beneath it must exist.
	/// </summary>
	private GameObject currentUIRoot{
		get{
			return UIRoot.list[0].GetComponentInChildren<UICamera>().gameObject;
		}
	}
	#region Public properties
	public UIWidget wdTopBar;
	public UIWidget wdPhotoButton;
	public UIWidget wdPhotoWindow;
	public GameObject wdAlreadyTaken;
	public GameObject wdSaveButton;

	public UISprite spFondo;
	public UISprite spBottomLine;
	public UILabel lblTitle;


	public ScreenshotLogic screenshotLogic;
	public GameObject[] objectToHideScreenShoot;
	public GameObject popSavePhoto;
	#endregion
	#region Mono methods
	void OnEnable(){
		PhotoEntryPointBehaviour lastPhotoEntry = Scene2GameLogic.instance.GetLastEntryPhotoPointUsed();
		if(lastPhotoEntry.photoInfo.isDailyMission){
			spFondo.color = Singleton<GUIUtils>.instance.PhotoDaily;
			spBottomLine.color = Singleton<GUIUtils>.instance.PhotoDailyDegradateBottom;
			lblTitle.text = Localization.Get("ingame_message_daily_photo_found");
		}
		else{
			spFondo.color = Singleton<GUIUtils>.instance.Blanco;
			spBottomLine.color = Singleton<GUIUtils>.instance.RojoReborde;
			lblTitle.text = Localization.Get("photo_found");
		}
			Singleton<BackButton>.instance.AddAction(EndPhotoMode);
	}
	#endregion
	#region Public methods
	public void TakeScreensShoot(){
		// The null second argument and the callback are passed straight to ScreenshotLogic.
		// OnScreenshotModeTaken runs when the capture finishes.
		screenshotLogic.TakeScreensShoot(objectToHideScreenShoot, null, OnScreenshotModeTaken);
	}

	public void SaveScreensShoot(){
		screenshotLogic.SaveScreenshot(OnScreenshoSaved);
	}

	public void OnScreenshotModeTaken(){
		wdTopBar.gameObject.SetActive(true);
		wdPhotoWindow.gameObject.SetActive(true);
		wdPhotoButton.gameObject.SetActive(false);

		PhotoEntryPointBehaviour lastPhotoEntry = Scene2GameLogic.instance.GetLastEntryPhotoPointUsed();
		GUIWdPhotoWindow window = wdPhotoWindow.GetComponent<GUIWdPhotoWindow>();
		window.Refresh(lastPhotoEntry.photoInfo);

		// The window is refreshed before the entry point is told that the photo was taken.
		lastPhotoEntry.OnTakePhoto();
	}

	public void OnScreenshoSaved(){
		// The popup is added under the current UI root after the scene load has been requested.
		EndPhotoMode();
		NGUITools.AddChild(currentUIRoot, popSavePhoto);
		NGUITools.SetActive(wdSaveButton.gameObject, false);
	}

	public void EndPhotoMode(){
		Singleton<ManagerScenes>.instance.LoadMainScene(MainScene.GAME, true);
	}

	public void GoToCarStore(){
		Singleton<ManagerScenes>.instance.LoadMainScene(MainScene.CAR_STORE, true);
	}

	#endregion
}
