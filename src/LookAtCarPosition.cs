/*
 * On enable, moves the scene object named after this one plus "_world" to this object's position,
 * if such an object is found.
 */
using UnityEngine;

public class LookAtCarPosition : MonoBehaviour {
	
	
	public void Reposition() {
		GameObject other = GameObject.Find(name + "_world");
		if (other) {
			other.transform.position = transform.position;
		}
	}

	void OnEnable() {
		Reposition();
	}
}
