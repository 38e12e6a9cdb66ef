/*
 * Info popup tied to a tutorial step. The back button is off while the popup is enabled; Close
 * destroys it, and Complete marks its step done before closing.
 */
using UnityEngine;

public class GUIWdTutorialInfoMessage : MonoBehaviour {
	public TutorialStep step;

	public void Init(TutorialStepInfoMessage step) {
		this.step = step;
	}

	void OnEnable() {
		Singleton<BackButton>.instance.enabled = false;
		Singleton<GUIAudioController>.instance.PlayAudioClip(GUIAudioClip.notification);
	}

	void OnDisable() {
		// OnDisable also runs when the popup is destroyed, so the singleton is checked before it
		// is used.
		if (Singleton<BackButton>.instance != null) {
			Singleton<BackButton>.instance.enabled = true;
		}
	}

	public void Close() {
		Destroy(gameObject);
	}

	public void Complete() {
		step.Complete();
		Close();
	}
}
