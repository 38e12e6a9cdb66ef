using UnityEngine;
/// <summary>
/// Platform variant where a data conflict is shown only while accounts match.
/// </summary>
public class CloudPrefsIOSController : CloudPrefsController {

    public override void ShowConflictData()
    {
		if(currentUIRoot != null && isLocalAndGoogleSameAccount)
		{
			GameObject temporalCanvas = NGUITools.AddChild(currentUIRoot, wdCloudConflict);
			
			GUIWdCloudConflict script = temporalCanvas.GetComponentInChildren<GUIWdCloudConflict>();
			script.Init(GetPreferences(), cloudDataPrefs);
		}
    }

    public override void ReadDataDaily()
    {
		Logger.Log(TAG, "ReadDataDaily ids data -> local: " + prefsData.idGooglePlay + " google: " + Singleton<ManagerSocial>.instance.PlayerId());
		Logger.Log(TAG, "ReadDataDaily device datas -> local [device:" + prefsData.lastIdSaved + "] cloud [id:" + cloudDataPrefs.id + "] ");
		Logger.Log(TAG, "ReadDataDaily time datas -> local [device:" + prefsData.playerGlobalPlayTime + "] cloud [id:" + cloudDataPrefs.playerGlobalPlayTime + "] ");
		// Further reads are ignored from here on; the branches below decide what happens to this
		// payload.
		this.canReadData = false;
		if(isLocalAndGoogleSameAccount)
		{
			// Conflict when the cloud was saved from another id or holds more play time. Example:
			// local id "a" with 100 s and cloud "a" with 150 s conflict; cloud "a" with 90 s is
			// discarded and local is kept.
			if(prefsData.lastIdSaved != cloudDataPrefs.id || prefsData.playerGlobalPlayTime < cloudDataPrefs.playerGlobalPlayTime)
			{//Conflicto si se ha modificado el dispositivo del que viene y el tiempo en el que se guarda es mayor de local
				LaunchConflictBetweentData();
			} else {//Si no hay nada que resolver se sobreescribe la informacion en local
				DiscardCloudData();
			}
		} else if(isLocalUserLoged && !isLocalAndGoogleSameAccount)
		{//Conflicto si se han logueado en lugares distintos
			LaunchConflictBetweentUser ();
		} else {
			DiscardUnknowReason();
		}
    }

}
