/*
 * Continue only hides this congratulations window; it is not destroyed.
 */
using UnityEngine;

public class GUIWdCongratulationsChallengesCompleted : MonoBehaviour {
	
	public void Continue() {
		gameObject.SetActive(false);
	}
}
