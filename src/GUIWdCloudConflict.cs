/*
 * Lets the player settle a conflict between local and cloud save data. Init writes both
 * PlayerPrefStore snapshots into two CloudBoard label sets. ChooseLocal or ChooseCloud marks one
 * side and reveals the accept button, and Accept hands the chosen snapshot to the cloud controller
 * and destroys the window. If the app pauses first, the cloud prefs are cleared and the window is
 * destroyed with no choice made.
 */
using UnityEngine;
using System;
using CodeStage.AntiCheat.ObscuredTypes;

[Serializable]
public class CloudBoard
{
	/// <summary>
	/// Labels for one side of the comparison; spSelected marks the side currently chosen.
	/// </summary>
	public UILabel lblDate, lblHour, lblHard, lblTimePlayed, lblDeviceName;
	public UISprite spSelected;
}

public class GUIWdCloudConflict: MonoBehaviour {

	[Header("Current Datas")]
	public CloudBoard currentData;
	
	[Header("Cloud Datas")]
	public CloudBoard cloudData;
	
	[Header("Boton Aceptar Cambios")]
	public UIWidget btnAccept;
	
	/// <summary>
	/// Defaults to false, but Accept is only reachable through btnAccept after a choice: Init hides
	/// that button and only the two Choose methods show it.
	/// </summary>
	private bool isCloud;
	private PlayerPrefStore currentDataPrefs, cloudDataPrefs;

	void OnEnable () {
		if(Singleton<BackButton>.instance != null)
			Singleton<BackButton>.instance.AddAction(BlockBackButton);
	}
	
	void OnDisable () {
		if(Singleton<BackButton>.instance != null)
			Singleton<BackButton>.instance.RemoveAction(BlockBackButton);
	}

	/// <summary>
	/// Does no closing or choosing; it only registers itself with the back button again.
	/// </summary>
	private void BlockBackButton() {
		Singleton<BackButton>.instance.AddAction(BlockBackButton);
	}

	public void Init(PlayerPrefStore currentDataPrefs, PlayerPrefStore cloudDataPrefs) {
		this.currentDataPrefs = currentDataPrefs;
		this.cloudDataPrefs = cloudDataPrefs;
	
		FillPlayerPrefStore(currentDataPrefs, currentData);
		FillPlayerPrefStore(cloudDataPrefs, cloudData);
		
		NGUITools.SetActive(currentData.spSelected.gameObject, false);
		NGUITools.SetActive(cloudData.spSelected.gameObject, false);
		NGUITools.SetActive(btnAccept.gameObject, false);
	}

	void OnApplicationPause(bool pause) {
		if(pause) {
			Logger.Log("GUIWdCloudConflict", "Removing data prefs");
			Singleton<ManagerPlayerPrefs>.instance.ClearCloudPrefs();
			Destroy(gameObject);
		}
	}
	
	public void ChooseLocal() {
		Logger.Log("GUIWdCloudConflict", "ChooseLocal ");
		NGUITools.SetActive(currentData.spSelected.gameObject, true);
		NGUITools.SetActive(cloudData.spSelected.gameObject, false);
		NGUITools.SetActive(btnAccept.gameObject, true);
		isCloud = false;
	}
	
	public void ChooseCloud() {
		Logger.Log("GUIWdCloudConflict", "ChooseCloud ");
		NGUITools.SetActive(cloudData.spSelected.gameObject, true);
		NGUITools.SetActive(currentData.spSelected.gameObject, false);
		NGUITools.SetActive(btnAccept.gameObject, true);
		isCloud = true;
	}
	
	public void Accept() {
		Logger.Log("GUIWdCloudConflict", "Accept ");
		if (isCloud) {
			Logger.Log("GUIWdCloudConflict", "OnCloudReadData playerGlobalPlayTime: " + cloudDataPrefs.playerGlobalPlayTime);
		}
		
		Singleton<ManagerPlayerPrefs>.instance.cloudController.ShowOverriteDatas(isCloud ? cloudDataPrefs : currentDataPrefs, isCloud);
		Destroy (gameObject);
	}
	
	
	
	
	
	public void FillPlayerPrefStore(PlayerPrefStore dataPrefs, CloudBoard cloudBoard) {
		try
		{
			// FromBinary throws on a value it cannot decode, which sends both time labels to the
			// fallback text.
			DateTime lastTimeSavedDateTime = System.DateTime.FromBinary(dataPrefs.lastTimeSaved);
			cloudBoard.lblDate.text = lastTimeSavedDateTime.Day  + "/" + lastTimeSavedDateTime.Month + "/" + lastTimeSavedDateTime.Year;
			// The hour label is built from the whole tick count of the saved moment, converted to
			// seconds for Converter.SecondsToHhMm.
			System.TimeSpan lastTimeSavedSpan = new System.TimeSpan(lastTimeSavedDateTime.Ticks);
			cloudBoard.lblHour.text = Converter.SecondsToHhMm(lastTimeSavedSpan.TotalSeconds) + "H";
		} catch(Exception) {
			cloudBoard.lblDate.text = "unknow_";
			cloudBoard.lblHour.text = "unknow_";
		}
		cloudBoard.lblHard.text = dataPrefs.hardCurrency + "";
		cloudBoard.lblTimePlayed.text = Converter.SecondsToHhMm(dataPrefs.playerGlobalPlayTime);
		cloudBoard.lblDeviceName.text = dataPrefs.deviceName;
	}

}
