/*
 * Runs a photo mode panel. On enable it hides the result widgets and shows the capture button only
 * for an unlocked selected car. TakeScreensShoot registers EndPhotoMode with the back button and
 * passes the hide and show object lists to ScreenshotLogic, with OnScreenshotModeTaken as the
 * callback that switches to the save and share view. Saving and sharing go through ScreenshotLogic
 * and are reported to analytics, and EndPhotoMode puts the capture view back. The scene read in
 * OnEnable decides whether the top bar starts hidden and whether ending photo mode turns the whole
 * panel off.
 */
using UnityEngine;

public class GUIFreePhotoController : MonoBehaviour
{
	public UIWidget wdTopBar;
	public UIWidget wdTakePictureButton;
	public UIWidget wdInfoPhoto;
	public UIWidget wdSavedShareButton;
	public UIWidget wdMask;
	public UIWidget wdSaveSuccess;
	
	public UILabel lbPath;
	public UILabel lbGameName;

	public ScreenshotLogic screenshotLogic;

	public GameObject[] objectToHideScreenShoot;
	public GameObject[] objectToShowScreenShoot;
	public GameObject[] objectToShowAfterScreenShoot;

	/// <summary>
	/// Read once in OnEnable, and TakeScreensShoot and EndPhotoMode branch on it. It holds the
	/// scene from enable time, not the current scene.
	/// </summary>
	private MainScene mainScene;
	public bool inPhotoMode = false;

	private static GUIFreePhotoController _instance = null;

	/// <summary>
	/// Finds the component on first read and caches it. If none exists yet, it stays null and the
	/// next read searches again.
	/// </summary>
	public static GUIFreePhotoController instance
	{
		get {
			if (_instance == null) 
			{
				_instance = FindObjectOfType<GUIFreePhotoController>();
			}
			return _instance;
		}
	}

	private void OnEnable()
	{

		inPhotoMode = true;
		mainScene = ManagerScenes.instance.GetCurrentMainScene();
		
		NGUITools.SetActive(wdInfoPhoto.gameObject, false);
		NGUITools.SetActive(wdSavedShareButton.gameObject, false);
		NGUITools.SetActive(wdMask.gameObject, false);
		NGUITools.SetActive(wdSaveSuccess.gameObject, false);
		
		if(mainScene == MainScene.GAME)
		{
			NGUITools.SetActive(wdTopBar.gameObject, false);
		}
		else
		{
			NGUITools.SetActive(wdTopBar.gameObject, true);
		}
		
		// The capture button appears only when the selected car is unlocked.
		NGUITools.SetActive(wdTakePictureButton.gameObject, ManagerCarLoader.instance.selectedCarInfo.IsUnlock() );
		
		lbGameName.text = "CAR DRIVING SIMULATOR DRIFT";
	}

	private void OnDisable()
	{
		inPhotoMode = false;
		BackButton.instance.RemoveAction(new BackButton.BackButtonAction(EndPhotoMode));
	}
	public void TakeScreensShoot()
	{
		// Registered here and removed in EndPhotoMode and OnDisable, so the back button ends photo
		// mode while the capture result is up.
		BackButton.instance.AddAction( new BackButton.BackButtonAction ( EndPhotoMode ) );
		screenshotLogic.TakeScreensShoot(objectToHideScreenShoot, objectToShowScreenShoot, OnScreenshotModeTaken);

		if(mainScene == MainScene.GAME)
		{
			Scene2GameLogic.instance.forcedOrbit = false;
		}
    }

	public void SaveScreensShoot()
	{
		screenshotLogic.SaveScreenshot(OnScreenshoSaved);
		ManagerAnalitycs.instance.PhotoTaken("Saved",ManagerScenes.instance.GetCurrentMainScene().ToString(),ManagerCarLoader.instance.selectedCarInfo.ID);
	}

	public void OnScreenshotModeTaken()
	{
		NGUITools.SetActive(wdTopBar.gameObject, true);
		// The parent is activated too, because the top bar stays invisible while its parent is
		// inactive in the hierarchy.
		NGUITools.SetActive(wdTopBar.transform.parent.gameObject, true);
		NGUITools.SetActive(wdInfoPhoto.gameObject, true);
		NGUITools.SetActive(wdSavedShareButton.gameObject, true);
		NGUITools.SetActive(wdTakePictureButton.gameObject, false);
		NGUITools.SetActive(wdMask.gameObject, false);
		NGUITools.SetActive(wdSaveSuccess.gameObject, false);
	}

	public void OnScreenshoSaved()
	{
		NGUITools.SetActive(wdSaveSuccess.gameObject, true);
		// The shown path is built here from the current screen size and local time, not read back
		// from ScreenshotLogic. For example, a 1920x1080 screen gives a file name starting
		// screen_1920x1080_.
		lbPath.text = string.Format( "/sdcard/CDSDPhoto/screen_{0}x{1}_{2}.png", Screen.width, Screen.height, System.DateTime.Now.ToString("yyyy-MM-dd_HH-mm-ss"));
	}

	public void ShareScreensShoot()
	{
		screenshotLogic.ShareScreenShoot();
		ManagerAnalitycs.instance.PhotoTaken("Shared",ManagerScenes.instance.GetCurrentMainScene().ToString(),ManagerCarLoader.instance.selectedCarInfo.ID);
	}

	public void EndPhotoMode()
	{
		BackButton.instance.RemoveAction(new BackButton.BackButtonAction(EndPhotoMode));

		NGUITools.SetActive(wdTakePictureButton.gameObject, true);
		NGUITools.SetActive(wdInfoPhoto.gameObject, false);
		NGUITools.SetActive(wdSavedShareButton.gameObject, false);
		NGUITools.SetActive(wdMask.gameObject, false);
		NGUITools.SetActive(wdSaveSuccess.gameObject, false);
		
		// The list is optional, and a null array is skipped.
		if(objectToShowAfterScreenShoot != null)
		{
			foreach( GameObject go in objectToShowAfterScreenShoot)
			{
				NGUITools.SetActive(go.gameObject, true);
			}
		}

		// In the game scene this deactivates the panel and asks the HUD to hide its photo panel;
		// in any other scene only the top bar comes back.
		if(mainScene == MainScene.GAME)
		{
			NGUITools.SetActive(this.gameObject, false);
			GUIControllerGame.instance.guiWdHUD.HidePhotoPanel();
		}
		else
		{
			NGUITools.SetActive(wdTopBar.gameObject, true);
		}
	}
}
