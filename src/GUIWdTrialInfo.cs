/*
 * Holds a progress label plus fill and completed sprites for display.
 */
using UnityEngine;

public class GUIWdTrialInfo : MonoBehaviour
{
	
	// UI references
	public UILabel lbProgress;
	public UISprite spFill;
	public UISprite spCompleted;
}
