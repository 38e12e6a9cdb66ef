/*
 * Holds level and experience labels and sprites, and calls UpdateGUI, which has no statements, on
 * every enable.
 */
using UnityEngine;

public class GUIWdPlayerLevelProgress : MonoBehaviour {

	[Header("GUI References")]
	public UILabel lbCurrentLevel;
	public UILabel lbCurrentLevelCircle;
	public UILabel lbNextLevel;
    public UILabel lbExperience;
	public UISprite spExperienceProgressBar;
	public UISprite spExperienceProgressBarFill;

	void OnEnable () {
        UpdateGUI();
	}

	public void UpdateGUI () {
	}
}
