using UnityEngine;

public class PhotoEntryPointCollidersLogic : MonoBehaviour {
	
	public PhotoEntryPointBehaviour entry;
	
	/// <summary> Raises the trigger enter event. </summary>
	void OnTriggerEnter(Collider other) {
		// Any collider triggers this, because the other collider is not filtered.
		entry.PlayerEnters ();
	}

	/// <summary> Raises the trigger exit event. </summary>
	void OnTriggerExit(Collider other) {
		entry.PlayerExits ();
	}

}
