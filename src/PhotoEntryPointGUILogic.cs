using UnityEngine;

public class PhotoEntryPointGUILogic : MonoBehaviour {

	/// <summary> The current entry point </summary>
	[HideInInspector]
	public PhotoEntryPointBehaviour currentEntryPoint;
	public GUIWdPhotoEntryInfo GUIWdPhotoEntryInfo;
	/// <summary> The CHI nfo </summary>
	private PhotoInfo chInfo;
	
	/// <summary> Initializes the item data. </summary>
	/// <param name="photoEntryPointBehaviour">Photo entry point behaviour.</param>
	public void InitializePhotoData (PhotoEntryPointBehaviour photoEntryPointBehaviour){
		currentEntryPoint = photoEntryPointBehaviour;
		chInfo = photoEntryPointBehaviour.photoInfo;
		GUIWdPhotoEntryInfo.UpdateInfo (chInfo);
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
		currentEntryPoint.StartPhotoMode ();
	}
}
