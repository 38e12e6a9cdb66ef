/*
 * Launches an info-message step by adding its panel under the current UI root and handing itself
 * to the panel's GUIWdTutorialInfoMessage; OnComplete does nothing.
 */
using UnityEngine;

public class TutorialStepInfoMessage : TutorialStep {
	private GameObject instantiate;

	public override void LaunchStep () {
		if (!isComplete) {
			LaunchMessageInfoStep ();
		}
	}

	public override void OnComplete() {
		// No hacemos nada
	}

	void LaunchMessageInfoStep() {
		// An existing panel is reused; a destroyed one compares as null in Unity, so a new panel
		// is added.
		if (!instantiate) {
			instantiate = NGUITools.AddChild(UIRootController.currentUIRoot, pnInfoMessage);
		}

		if (instantiate.GetComponent<GUIWdTutorialInfoMessage> ()) {
			instantiate.GetComponent<GUIWdTutorialInfoMessage> ().Init(this);
		}
	}
}
