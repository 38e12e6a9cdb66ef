using UnityEngine;

/// <summary> class for handling the roulette for premium tutorial </summary>
public class GUIWdRoulettePremiumTutorial : MonoBehaviour {

		
		/// <summary> When the user press on continue </summary>
		public void Continue(){
		// Hides the popup instead of destroying it, so the same instance can be shown again.
		gameObject.SetActive(false);
		}
		
}
