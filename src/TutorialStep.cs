/*
 * Base for one-time tutorial steps whose completion flag is kept in player prefs as JSON, under a
 * key made from the app bundle identifier and the step id. Complete sets the flag, runs the
 * subclass hook, then saves. Load restores the flag, or falls back to not complete.
 */
using UnityEngine;

[System.Serializable]
public class TutorialStepData {
	public bool isComplete;
}

public abstract class TutorialStep : MonoBehaviour {
	public string id;

	[Header("Paneles a instanciar")]
	public GameObject pnInfoMessage;

	public bool isComplete {
		get {
			// When tutorial mode is off, every step reports complete and so never launches; the
			// stored flag matters only in tutorial mode.
			return !Singleton<ManagerTutorial>.instance.isTutorial || (Singleton<ManagerTutorial>.instance.isTutorial && data.isComplete);
		}
	}

	[SerializeField]
	private TutorialStepData data = new TutorialStepData();
	private string KEY_PLAYER_PREFS { get { return Application.bundleIdentifier + "TutorialStep_" + id; } }

	public abstract void LaunchStep();

	public abstract void OnComplete();

	public virtual void Complete() {
		data.isComplete = true;
		OnComplete();
		Save();
	}

	public void Save()
	{
		Singleton<ManagerPlayerPrefs>.instance.SetString(KEY_PLAYER_PREFS, JsonUtility.ToJson(data));
	}

	public void Load()
	{
		string loadElement = Singleton<ManagerPlayerPrefs>.instance.GetString(KEY_PLAYER_PREFS, string.Empty);
		// An empty string or "{ }" counts as no saved data and resets the step.
		if (loadElement != string.Empty && loadElement != "{ }")
		{
			try
			{
				TutorialStepData loadedData = new TutorialStepData();
				// Data is parsed into a fresh object first, and only isComplete is copied, so a
				// failed parse leaves the current flag to LoadDefault.
				JsonUtility.FromJsonOverwrite(loadElement, loadedData);
				data.isComplete = loadedData.isComplete;
			}
			catch (System.InvalidCastException e)
			{
				Logger.LogWarning("TutorialStep","Elemento mal parseado en Load: " + e.Message);
				LoadDefault();
			}
		}
		else
		{
			LoadDefault();
		}
	}

	private void LoadDefault()
	{
		data.isComplete = false;
	}
}
