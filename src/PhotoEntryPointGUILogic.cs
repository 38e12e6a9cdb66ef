using UnityEngine;

/// <summary>
/// Shared panel for whichever photo point the player is in.
/// </summary>
public class PhotoEntryPointGUILogic : MonoBehaviour {

	/// <summary> The current entry point </summary>
	[HideInInspector]
	public PhotoEntryPointBehaviour currentEntryPoint;
	public GUIWdPhotoEntryInfo GUIWdPhotoEntryInfo;
	/// <summary> The photo info </summary>
	private PhotoInfo photoInfo;
	
	/// <summary> Initializes the item data. </summary>
	/// <param name="photoEntryPointBehaviour">Photo entry point behaviour.</param>
	public void InitializePhotoData (PhotoEntryPointBehaviour photoEntryPointBehaviour){
		currentEntryPoint = photoEntryPointBehaviour;
		photoInfo = photoEntryPointBehaviour.photoInfo;
		GUIWdPhotoEntryInfo.UpdateInfo (photoInfo);
	}
	
	/// <summary> Shows the photo panel. </summary>
	public void ShowPhotoPanel(){
		GUIWdPhotoEntryInfo.gameObject.SetActive(true);
	}
	
	/// <summary> Hides the photo panel. </summary>
	public void HidePhotoPanel(){
		GUIWdPhotoEntryInfo.gameObject.SetActive(false);
	}

	/// <summary> Starts the photo mode. </summary>
	public void StartPhotoMode()
	{
		// Needs InitializePhotoData to have run first to set currentEntryPoint.
		currentEntryPoint.StartPhotoMode ();
	}
}
