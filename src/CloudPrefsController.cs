/*
 * Keeps local player-prefs and a cloud save in step for a signed-in social account. Saving goes
 * through SaveCloud, which snapshots the tracked keys into a PlayerPrefStore and writes it as
 * JSON. Loading goes through GetCloud: the reply arrives in OnCloudReadData, is parsed into
 * cloudDataPrefs and is handed to the subclass's ReadDataDaily. While cloudDataPrefs holds a
 * downloaded copy, saving and loading are both refused, so a conflict stays open until a discard
 * or an overwrite coroutine clears it. The flags canReadData, isReadFirstTimeSucessfully and
 * disableCloudByConflictUser gate the same two paths, and Init sets the state that lets the first
 * read through.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public abstract class CloudPrefsController : MonoBehaviour
{
	/// <summary>
	/// Log tag used by this class's messages.
	/// </summary>
	public string TAG = "ManagerPlayerPrefs";
	public PlayerPrefStore cloudDataPrefs;
	public bool canReadData; // We need block read data while is a reset data progress
	/// <summary>
	/// Becomes true once the first cloud read has been settled (empty cloud, discard or resolved
	/// conflict). canSaveCloudData needs it, so nothing is written to the cloud before the cloud
	/// copy has been seen.
	/// </summary>
	public bool isReadFirstTimeSucessfully;
	/// <summary>
	/// While true, canSaveCloudData and canLoadCloudData are both false, and
	/// ShowConflictDifferentUser returns at once so the account-conflict window is not reopened.
	/// </summary>
	public bool disableCloudByConflictUser;

	/// <summary>
	/// Returns the data object held by ManagerPlayerPrefs, so writes through this property change
	/// that manager's data directly.
	/// </summary>
	public ManagerPlayerPrefsData prefsData
	{
		get
		{
			return Singleton<ManagerPlayerPrefs>.instance.prefsData;
		}
	}
	
	/// <summary>
	/// Window prefabs instantiated under currentUIRoot and assigned by Init.
	/// </summary>
	public GameObject wdCloudConflict;
	public GameObject wdOverriteData;
	public GameObject wdLoginCanceled;
	public GameObject wdCloudConflictBetweenAccounts;

	/// <summary>
	/// Saving needs a ManagerTime with internet, matching local and social ids, no opt-out, no held
	/// downloaded copy and a finished first read. This means a write cannot land while a downloaded
	/// copy still awaits a decision.
	/// </summary>
	bool canSaveCloudData
	{
		get
		{
			return Singleton<ManagerTime>.instance && 
				Singleton<ManagerTime>.instance.isInternetAvailable && 
				isLocalAndGoogleSameAccount && 
				!disableCloudByConflictUser &&
				cloudDataPrefs == null &&
				isReadFirstTimeSucessfully;
		}
	}

	/// <summary>
	/// Unlike saving, loading needs neither internet nor a finished first read. It is refused while
	/// canReadData is false or challenge mode is on.
	/// </summary>
	bool canLoadCloudData
	{
		get
		{
			return canReadData && 
				isLocalAndGoogleSameAccount && 
				!disableCloudByConflictUser &&
				cloudDataPrefs == null &&
				!isInChallengeMode;
		}
	}

	/// <summary>
	/// True only when a local user is logged in, the social player is signed in, and the id stored
	/// locally equals the social PlayerId.
	/// </summary>
	public bool isLocalAndGoogleSameAccount
	{
		get
		{
			return Singleton<ManagerSocial>.instance != null && 
				isLocalUserLoged && 
				Singleton<ManagerSocial>.instance.IsPlayerLoged() &&
				prefsData.idGooglePlay == Singleton<ManagerSocial>.instance.PlayerId();
		}
	}

	public bool isLocalUserLoged
	{
		get
		{
			return Singleton<ManagerPlayerPrefs>.instance.isLocalUserLoged;
		}
	}

	public bool isInChallengeMode 
	{
		get
		{
			return Singleton<ManagerPlayerPrefs>.instance.isInChallengeMode;
		}
	}


	/// <summary>
	/// Set by ResetGame and kept in static fields.
	/// </summary>
	private static AndroidJavaClass resetGameClass;
	private static AndroidJavaObject activity;

	/// <summary>
	/// Camera GameObject of the first registered UIRoot, used as the parent for conflict windows.
	/// It is null when no UIRoot exists, and the Launch methods use that to skip the window.
	/// </summary>
	public GameObject currentUIRoot
	{
		get
		{
			if(UIRoot.list.Count > 0)
			{
				return UIRoot.list[0].GetComponentInChildren<UICamera>().gameObject;
			} else {
				return null;
			}
		}
	}

	/// <summary>
	/// Subscribes to cloud read results and to UI root enabling. OnDisable removes the same
	/// handlers, so a disabled controller neither parses data nor opens windows.
	/// </summary>
	void OnEnable()
	{
		CloudManager.OnCloudReadData += OnCloudReadData;
		UIRootController.OnUIRootEnable += CheckConflict;
	}

	void OnDisable()
	{
		CloudManager.OnCloudReadData -= OnCloudReadData;
		UIRootController.OnUIRootEnable -= CheckConflict;
	}

	/// <summary>
	/// Starting state: reads allowed, no copy held, first read not done, no opt-out. Saving
	/// therefore stays blocked until the first cloud reply is handled.
	/// </summary>
	public void Init (GameObject wdCloudConflict, GameObject wdOverriteData, GameObject wdLoginCanceled, GameObject wdCloudConflictBetweenAccounts)
	{
		this.canReadData = true;
		this.cloudDataPrefs = null;
		this.isReadFirstTimeSucessfully = false;
		this.disableCloudByConflictUser = false;
		this.wdCloudConflict = wdCloudConflict;
		this.wdOverriteData = wdOverriteData;
		this.wdLoginCanceled = wdLoginCanceled;
		this.wdCloudConflictBetweenAccounts = wdCloudConflictBetweenAccounts;
	}

	/// <summary>
	/// Unlike Init, this leaves disableCloudByConflictUser and the window prefabs as they are.
	/// </summary>
	public void ClearCloudPrefs()
	{
		this.canReadData = true;
		this.cloudDataPrefs = null;
		this.isReadFirstTimeSucessfully = false;
	}
	
	/// <summary>
	/// Called when the cloud has no save. Nothing can conflict, so the first read counts as done
	/// and saving can proceed if the other conditions hold.
	/// </summary>
	public void CloudIsEmpty ()
	{
		this.cloudDataPrefs = null;
		this.isReadFirstTimeSucessfully = true;
		LaunchEventCloudInitialized();
	}

	/// <summary>
	/// Used after a conflict is settled. Dropping the copy and the opt-out and marking the first
	/// read done reopens the save path; canReadData is left for the caller to set.
	/// </summary>
	public void ClearCloudAfterResolve ()
	{
		this.cloudDataPrefs = null;
		this.disableCloudByConflictUser = false;
		this.isReadFirstTimeSucessfully = true;
	}

	/// <summary>
	/// Returns the same value as canSaveCloudData; the chain below only picks a log message for the
	/// first failing reason it finds, in its own order. As a side effect, a mismatch between the
	/// logged-in accounts opens the account-conflict window unless the player opted out.
	/// </summary>
	public bool CanSaveCloud ()
	{
		if(!canSaveCloudData)
		{
			if(Singleton<ManagerTime>.instance == null || !Singleton<ManagerTime>.instance.isInternetAvailable)
			{
				Logger.Log(TAG, "Could not Writting cloud because internet is not started");
			} else if(!Singleton<ManagerSocial>.instance.IsPlayerLoged())
			{
				Logger.Log(TAG, "Could not Writting cloud because player not logged");
			} else if(prefsData.idGooglePlay == string.Empty || prefsData.idGooglePlay.Length == 0)
			{				
				Logger.Log(TAG, "Could not Writting cloud because idGooglePlay not started: " + prefsData.idGooglePlay);
			} else if(isLocalUserLoged && !isLocalAndGoogleSameAccount)
			{				
				Logger.Log(TAG, "Could not Writting cloud because usser is differente like local data or user is not logged -> local: " + prefsData.idGooglePlay + ", google: " + Singleton<ManagerSocial>.instance.PlayerId());
				if(!disableCloudByConflictUser)
				{
					ShowConflictDifferentUser();
				}
			} else if(cloudDataPrefs != null)
			{
				Logger.Log(TAG, "Could not Writting cloud because there are conflict with downloaded cloud data -> local: " + prefsData.idGooglePlay + " - " + prefsData.deviceName + "-" + prefsData.playerGlobalPlayTime + ", cloud: " + cloudDataPrefs.idGooglePlay + " - " + cloudDataPrefs.deviceName + "-" + cloudDataPrefs.playerGlobalPlayTime);
			} else if(!isReadFirstTimeSucessfully)
			{
				Logger.Log(TAG, "Could not Writting cloud because not loaded first time from cloud ");
			} else if(disableCloudByConflictUser)
			{
				Logger.Log(TAG, "Could not Writting cloud because user choose disable cloud to conflict user account");
			} else 
			{
				Logger.Log(TAG, "Could not Writting don't know the reason ");
			}
		}

		return canSaveCloudData;
	}

	/// <summary>
	/// Mirrors CanSaveCloud for loading. The result is canLoadCloudData; the chain only chooses a
	/// log line and may open the account-conflict window.
	/// </summary>
	public bool CanGetCloud ()
	{
		if(!canLoadCloudData)
		{
			if(!Singleton<ManagerSocial>.instance.IsPlayerLoged())
			{
				Logger.Log(TAG, "Could not get cloud because player not logged");
			} else if(prefsData.idGooglePlay == string.Empty || prefsData.idGooglePlay.Length == 0)
			{				
				Logger.Log(TAG, "Could not get cloud because idGooglePlay not started: " + prefsData.idGooglePlay);
			} else if(isLocalUserLoged && !isLocalAndGoogleSameAccount)
			{				
				Logger.Log(TAG, "Could not get cloud because usser is differente like local data or user is not logged -> local: " + prefsData.idGooglePlay + ", google: " + Singleton<ManagerSocial>.instance.PlayerId());
				if(!disableCloudByConflictUser)
				{
					ShowConflictDifferentUser();
				}
			} else if(cloudDataPrefs != null)
			{
				Logger.Log(TAG, "Could not get cloud because there are conflict with downloaded cloud data -> local: " + prefsData.idGooglePlay + " - " + prefsData.deviceName + "-" + prefsData.playerGlobalPlayTime + ", cloud: " + cloudDataPrefs.idGooglePlay + " - " + cloudDataPrefs.deviceName + "-" + cloudDataPrefs.playerGlobalPlayTime);
			} else if(disableCloudByConflictUser)
			{
				Logger.Log(TAG, "Could not get cloud because user choose disable cloud to conflict user account");
			} else if(isInChallengeMode)
			{
				Logger.Log(TAG, "Could not get cloud because we are in challenge mode");
			} else if(!canReadData)
			{
				Logger.Log(TAG, "Could not get cloud because flag 'canReadData' is false");
			} else 
			{
				Logger.Log(TAG, "Could not get don't know the reason ");
			}
		}
		
		return canLoadCloudData;
	}

	/// <summary>
	/// With a UI root, this shows the account-conflict window carrying the downloaded copy. Without
	/// one, it only raises the initialized event, and cloudDataPrefs stays set, so saving remains
	/// blocked.
	/// </summary>
	public void LaunchConflictBetweentUser ()
	{
		// Conflicto si se han logueado en lugares distintos
		Logger.Log(TAG, "Conflict between users on ReadDataDaily -> local: " + prefsData.idGooglePlay + ", google: " + Singleton<ManagerSocial>.instance.PlayerId());
		
		if(currentUIRoot != null)
		{
			if(!disableCloudByConflictUser)
			{
				ShowConflictDifferentUser(cloudDataPrefs);
			}
		} else {
			LaunchEventCloudInitialized();
		}
	}

	/// <summary>
	/// Same split as LaunchConflictBetweentUser, but the window comes from the subclass's
	/// ShowConflictData. Without a UI root the copy is kept, so CheckConflict can show the window
	/// once a UIRoot enables.
	/// </summary>
	public void LaunchConflictBetweentData () 
	{
		// Conflicto si se ha modificado el dispositivo del que viene
		Logger.Log(TAG, "Conflict with between data [id:" + prefsData.lastIdSaved + ", timePlayed: " + prefsData.playerGlobalPlayTime + "] cloud [id:" + cloudDataPrefs.id + ", timePlayed: " + cloudDataPrefs.playerGlobalPlayTime + "] ");
		
		if(currentUIRoot != null)
		{
			ShowConflictData();
		} else {
			LaunchEventCloudInitialized();
		}
	}

	public void DiscardCloudData()
	{
		// Si no hay nada que resolver se sobreescribe la informacion en local
		Logger.Log(TAG, "Discard cloud because is a the same device local or timePlayed is mayor than local");
		// The initialized event is raised before the copy is dropped and the first read is marked
		// done.
		LaunchEventCloudInitialized();
		cloudDataPrefs = null;
		isReadFirstTimeSucessfully = true;
	}
	/// <summary>
	/// Marks the first read done but keeps cloudDataPrefs, so canSaveCloudData stays false while
	/// the copy is held.
	/// </summary>
	public void DiscardUnknowReason()
	{
		Logger.Log(TAG, "Discard we don't know de reason");
		this.isReadFirstTimeSucessfully = true;
		LaunchEventCloudInitialized();
	}

	void LaunchEventCloudInitialized ()
	{
		Singleton<ManagerPlayerPrefs>.instance.LaunchEventCloudInitialized();
	}

	void LaunchEventStopSave (bool mustStopSave)
	{
		Singleton<ManagerPlayerPrefs>.instance.LaunchEventStopSave(mustStopSave);
	}

	/// <summary>
	/// dataPrefs is the cloud copy to offer, or null when called from a check that has no
	/// downloaded data. The window is skipped if the player opted out or ManagerTime reports no
	/// internet; when there is no ManagerTime instance, the internet check is passed over.
	/// </summary>
	public void ShowConflictDifferentUser (PlayerPrefStore dataPrefs = null)
	{		
		if(disableCloudByConflictUser)
		{
			return;
		}
		
		// Conflicto por no estar el mismo usuario en todos lados
		
		if(Singleton<ManagerTime>.instance != null && !Singleton<ManagerTime>.instance.isInternetAvailable)
		{
			Logger.Log(TAG, "Could not ShowConflictDifferentUser because internet not available: " + prefsData.idGooglePlay + ", google: " + Singleton<ManagerSocial>.instance.PlayerId());
			return;
		}
		
		if(currentUIRoot != null)
		{
			GameObject temporalCanvas = NGUITools.AddChild(currentUIRoot, wdCloudConflictBetweenAccounts);
			GUIWdCloudConflictBetweenUser script = temporalCanvas.GetComponentInChildren<GUIWdCloudConflictBetweenUser>();
			script.Init(dataPrefs);
		}
	}

	public void ShowOverriteDatas (PlayerPrefStore dataPrefs, bool isCloud)
	{
		if(currentUIRoot != null){
			GameObject temporalCanvas = NGUITools.AddChild(currentUIRoot, wdOverriteData);
			GUIWdOverrideCloudData script = temporalCanvas.GetComponentInChildren<GUIWdOverrideCloudData>();
			script.Init(dataPrefs, isCloud);
		}	    
	}

	/// <summary>
	/// Called by OnCloudReadData once a non-empty reply is parsed into cloudDataPrefs. Unless it
	/// settles the copy through a Launch or Discard method, the held copy keeps reads and saves
	/// blocked.
	/// </summary>
	public abstract void ReadDataDaily();

	/// <summary>
	/// Opens the data-conflict window; reached from LaunchConflictBetweentData and from
	/// CheckConflict.
	/// </summary>
	public abstract void ShowConflictData();

   

	public void ShowLoginCanceled ()
	{
		NGUITools.AddChild(currentUIRoot, wdLoginCanceled);
	}

	/// <summary>
	/// Snapshot of the current state. lastTimeSaved is stamped with DateTime.Now.ToBinary, and hard
	/// currency is 0 when there is no billing manager. objects holds one entry per tracked key in
	/// list order: keys [a, b, c] give objects[0..2], each value coming from
	/// GetKeyToSavePreferences.
	/// </summary>
	public PlayerPrefStore GetPreferences () 
	{
		PlayerPrefStore tempPrefs = new PlayerPrefStore();

		tempPrefs.lastTimeSaved = DateTime.Now.ToBinary();
		tempPrefs.playerGlobalPlayTime = prefsData.playerGlobalPlayTime;
		tempPrefs.id = prefsData.id;
		tempPrefs.deviceName = prefsData.deviceName;
		tempPrefs.idGooglePlay = prefsData.idGooglePlay;
		tempPrefs.hardCurrency = Singleton<ManagerBilling>.instance == null ? 0 : Singleton<ManagerBilling>.instance.GetBalance(CurrencyType.HARD_CURRENCY);
		tempPrefs.objects = new PlayerPrefStoreItem[prefsData.keys.Count];
		
		int i = 0;
		foreach (string key in prefsData.keys)
		{
			tempPrefs.objects[i] = new PlayerPrefStoreItem(key, Singleton<ManagerPlayerPrefs>.instance.GetKeyToSavePreferences(key));
			i++;
		}
		
		return tempPrefs;
	}

	/// <summary>
	/// Writes the snapshot as JSON with the play time as a TimeSpan, so 3725 seconds becomes
	/// 01:02:05. Afterwards lastIdSaved is set to id and saved locally, so a later ReadDataDaily
	/// comparing lastIdSaved with the cloud copy's id sees this device as the last writer.
	/// </summary>
	public void SaveCloud () 
	{
		if(!CanSaveCloud())
		{
			return;
		}

		PlayerPrefStore tempPrefs = GetPreferences();
		string tempJsonData = JsonUtility.ToJson (tempPrefs);
		TimeSpan ts = TimeSpan.FromSeconds (tempPrefs.playerGlobalPlayTime);

		Logger.Log(TAG, "Writting cloud login id: " + Singleton<ManagerSocial>.instance.PlayerId() + ", we have ManagerPlayerPrefs: " + prefsData.idGooglePlay + " en totalPlaytime: " + ts);
		Logger.Log(TAG, "Writting cloud: " + tempJsonData);

		Singleton<CloudManager>.instance.WriteData(tempJsonData, ts);
		cloudDataPrefs = null;

		prefsData.lastIdSaved = prefsData.id;
		Singleton<ManagerPlayerPrefs>.instance.Save();
	}

	/// <summary>
	/// Only starts the load; the reply comes back through CloudManager.OnCloudReadData into
	/// OnCloudReadData.
	/// </summary>
	public void GetCloud () 
	{
		if(!CanGetCloud())
		{
			return;
		}

		Logger.Log("Getting cloud login id: " + Singleton<ManagerSocial>.instance.PlayerId() + ", we have ManagerPlayerPrefs: " + prefsData.idGooglePlay);
		Singleton<CloudManager>.instance.LoadGame();
	}

	/// <summary>
	/// Rechecks CanGetCloud because the state may have changed before the reply arrives. Since a
	/// held copy blocks loading, another reply is ignored while one is pending. A null or empty
	/// string means the cloud has no save and goes to CloudIsEmpty.
	/// </summary>
	private void OnCloudReadData (string data)
	{
		if(!CanGetCloud())
		{
			return;
		}

		Logger.Log(TAG, "OnCloudReadData: " + data);

		cloudDataPrefs = null;
		if(data != null && data.Length > 0)
		{
			cloudDataPrefs = new PlayerPrefStore();
			// Fields missing from the JSON keep the defaults of the new PlayerPrefStore.
			JsonUtility.FromJsonOverwrite(data, cloudDataPrefs);

			if(cloudDataPrefs != null)
			{
				ReadDataDaily();
			} else 
			{
				Logger.Log(TAG, "Empty datas al parsear");
				CloudIsEmpty();
			}
		} else 
		{
			Logger.Log(TAG, "Empty datas");
			CloudIsEmpty();
		}
	}

	//Borra los datos de la nube y sobreescribe con los de local
	public void OverriteCloudWithLocal ()
	{
		StartCoroutine(OverriteCloudWithLocalCoroutine());
	}

	//Borra los datos de la nube y sobreescribe con los de local
	IEnumerator OverriteCloudWithLocalCoroutine ()
	{
		// canReadData goes false so no new cloud reply is taken in. ClearCloudAfterResolve must
		// run before SaveCloud, because it clears the held copy and the opt-out and marks the
		// first read done, three conditions that canSaveCloudData checks.
		Logger.Log(TAG, "Overriting cloud datas with local");
		canReadData = false;
		ClearCloudAfterResolve();
		SaveCloud ();
		yield return new WaitForSeconds(0.2f);
		
		// Flushes PlayerPrefs to disk after SaveCloud has saved through ManagerPlayerPrefs.
		PlayerPrefs.Save();
	}

	//Borra los datos de local y obtiene y sobreescribe con los de la nube
	public void OverritePlayerPrefs (PlayerPrefStore store)
	{	
		StartCoroutine(OverritePlayerPrefsCoroutine(store));
	}

	//Borra los datos de local y obtiene y sobreescribe con los de la nube
	IEnumerator OverritePlayerPrefsCoroutine (PlayerPrefStore store)
	{		
		// Saving is stopped for the whole rewrite, so nothing is stored while keys are deleted and
		// restored. It is turned back on just before the scene reload.
		LaunchEventStopSave(true);
		
		Logger.Log(TAG, "[CONFLICT CLOUD] Overriting loca datas with cloud");
		PlayerPrefs.DeleteAll ();
		yield return new WaitForSeconds(0.2f);
		Logger.Log(TAG, "[CONFLICT CLOUD] Remove all playerprefs keys");
		
		Logger.Log(TAG, "[CONFLICT CLOUD] Adding new keys to playerprefs");
		// Each cloud entry is restored by name and value through SaveKeyToSavePreferences.
		foreach(PlayerPrefStoreItem tempPrefsObject in store.objects)
		{
			Singleton<ManagerPlayerPrefs>.instance.SaveKeyToSavePreferences(tempPrefsObject.name, tempPrefsObject.value);
		}
		Logger.Log(TAG, "[CONFLICT CLOUD] Added new keys to playerprefs");
		yield return new WaitForSeconds(0.2f);
		
		AutoLoad.LaunchAutoLoad();
		yield return new WaitForSeconds(0.2f);
		
		// lastIdSaved takes the cloud copy's id. After the reload, ReadDataDaily then sees
		// matching ids and, unless the cloud play time is higher, discards instead of reporting a
		// conflict.
		this.prefsData.lastTimeSaved = store.lastTimeSaved;
		this.prefsData.playerGlobalPlayTime = store.playerGlobalPlayTime;
		this.prefsData.lastIdSaved = store.id;
		Singleton<ManagerPlayerPrefs>.instance.SaveOnReset();
		yield return new WaitForSeconds(0.2f);
		
		PlayerPrefs.Save();
		// Reads stay blocked and the first read counts as done, so the game can save but takes in
		// no cloud reply until canReadData is set true again, for example by Init or
		// ClearCloudPrefs.
		this.canReadData = false;
		ClearCloudAfterResolve();
		Logger.Log(TAG, "[CONFLICT CLOUD] RESET");
		
		LaunchEventStopSave(false);
		Singleton<ManagerScenes>.instance.LoadMainScene(MainScene.RESET, true);
	}

	//Borra los datos de local y sobreescribe con los de la nube con la cuenta de la nube
	public void OverriteDifferentsAccounts (PlayerPrefStore store)
	{
		StartCoroutine(OverriteDifferentsAccountsCoroutine( store));
	}
	
	//Borra los datos de local y sobreescribe con los de la nube con la cuenta de la nube
	IEnumerator OverriteDifferentsAccountsCoroutine (PlayerPrefStore store)
	{		
		// Saving is stopped while local data is wiped and rebuilt for the other account.
		LaunchEventStopSave(true);
		
		Logger.Log(TAG, "[CONFLICT USER] Changing accounts on conflict");
		PlayerPrefs.DeleteAll ();
		yield return new WaitForSeconds(0.2f);
		Logger.Log(TAG, "[CONFLICT USER] Remove all playerprefs keys");
		// Clears the tracked keys, play time, save time and idGooglePlay, and sets lastIdSaved to
		// this device's id.
		prefsData.Reset();
		
		// A null store restores no keys; further down, the local id is then taken from the
		// signed-in player instead.
		if(store != null)
		{
			Logger.Log(TAG, "[CONFLICT USER] Adding new keys to playerprefs");
			foreach(PlayerPrefStoreItem tempPrefsObject in store.objects)
			{
				Singleton<ManagerPlayerPrefs>.instance.SaveKeyToSavePreferences(tempPrefsObject.name, tempPrefsObject.value);
			}
			Logger.Log(TAG, "[CONFLICT USER] Added new keys to playerprefs");
		} else 
		{
			Logger.Log(TAG, "[CONFLICT USER] No add new keys to playerprefs because store is null. User unlogin or change account");
		}
		yield return new WaitForSeconds(0.2f);
		
		if(store != null)
		{
			Logger.Log(TAG, "[CONFLICT USER] Changing user " + this.prefsData.idGooglePlay + " to " + store.idGooglePlay);
			this.prefsData.idGooglePlay = store.idGooglePlay;
			this.prefsData.lastTimeSaved = store.lastTimeSaved;
			this.prefsData.playerGlobalPlayTime = store.playerGlobalPlayTime;
			this.prefsData.lastIdSaved = store.id;
		} else {			
			Logger.Log(TAG, "[CONFLICT USER] Changing user " + this.prefsData.idGooglePlay + " to " + Singleton<ManagerSocial>.instance.PlayerId());
			this.prefsData.idGooglePlay = Singleton<ManagerSocial>.instance.PlayerId();
			
		}
		yield return new WaitForSeconds(0.2f);		
		
		Singleton<ManagerPlayerPrefs>.instance.SaveOnReset();
		yield return new WaitForSeconds(0.2f);
		
		PlayerPrefs.Save();
		ClearCloudAfterResolve();
		// With a store the cloud data is already applied, so reads stay off and the first read
		// counts as done. Without one, reads are allowed and saving waits for the new account's
		// first read.
		this.canReadData = store == null;
		this.isReadFirstTimeSucessfully = store != null;
		Logger.Log(TAG, "[CONFLICT USER] RESET");
		
		LaunchEventStopSave(false);
		Logger.Log(TAG, "[CONFLICT USER]  Reseting game app");
		// Cleared so the guard in ResetGame lets this reset through even after an earlier one.
		flagReset = false;
		this.ResetGame();
	}
	private bool flagReset = false;
	/// <summary>
	/// Asks an Android plugin class to restart the app, passing the current Unity activity.
	/// flagReset turns repeated calls into no-ops until it is cleared.
	/// </summary>
	private void ResetGame ()
	{
		if(flagReset)
		{
			return;
		}
		flagReset = true;
		Logger.Log(TAG, "Reseting game loading android class");
		resetGameClass = new AndroidJavaClass("com.dratavio.reset.ResetGame");
		AndroidJavaClass UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		activity = UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
		Logger.Log(TAG, "Calling plugin to reset game");
		resetGameClass.CallStatic("ResetGameApp",new object[] {activity});
		Logger.Log(TAG, "Called plugin to reset game");
	}

	/// <summary>
	/// Runs whenever a UIRoot enables. Outside the GAME scene, challenge mode is switched off,
	/// which lets loading run again. An account mismatch is checked first; otherwise a held cloud
	/// copy with a non-empty idGooglePlay opens the data-conflict window, which may have been
	/// skipped earlier for lack of a UI root.
	/// </summary>
	public void CheckConflict () {
		
		MainScene mainScene = Singleton<ManagerScenes>.instance.GetCurrentMainScene();
		if(mainScene != MainScene.GAME)
		{
			Singleton<ManagerPlayerPrefs>.instance.isInChallengeMode = false;
		}
		
		
		if(isLocalUserLoged && Singleton<ManagerSocial>.instance.IsPlayerLoged() && !isLocalAndGoogleSameAccount)
		{//Conflicto si se han logueado en lugares distintos
			Logger.Log(TAG, "CheckConflict between users -> local: " + prefsData.idGooglePlay + ", google: " + Singleton<ManagerSocial>.instance.PlayerId());
			if(!disableCloudByConflictUser)
			{
				ShowConflictDifferentUser();
			}
			
		} else if(cloudDataPrefs != null && cloudDataPrefs.idGooglePlay.Length > 0)
		{//Conflicto si se ha modificado el dispositivo del que viene
			Logger.Log(TAG, "CheckConflict between datas -> local [device:" + prefsData.lastIdSaved + ", timePlayed: " + prefsData.playerGlobalPlayTime + "] cloud [id:" + cloudDataPrefs.id + ", timePlayed: " + cloudDataPrefs.playerGlobalPlayTime + "] ");
			ShowConflictData();
		}
	}

	/// <summary>
	/// Test helper: after 2.3 seconds it feeds a JSON file, by a path relative to the working
	/// directory, into CloudManager.CloudReadData to simulate a cloud reply.
	/// </summary>
	public void FakeNewDatas ()
	{
		StartCoroutine(FakeNewDatasCoroutine());
	}

	IEnumerator FakeNewDatasCoroutine ()
	{
		yield return new WaitForSeconds(2.3f);
		Singleton<CloudManager>.instance.CloudReadData(UtilFormat.LoadFileLikeString("./Assets/Resources/TestingCloudJSON.json"));
	}

	/// <summary>
	/// Same simulation with a file for the account-conflict case.
	/// </summary>
	public void FakeUserAccount ()
	{
		StartCoroutine(FakeUserAccountCoroutine());
	}
	
	IEnumerator FakeUserAccountCoroutine ()
	{
		yield return new WaitForSeconds(2.3f);
		Singleton<CloudManager>.instance.CloudReadData(UtilFormat.LoadFileLikeString("./Assets/Resources/TestingCloudJSON_UserAccount.json"));
	}
}
