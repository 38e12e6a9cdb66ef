/*
 * Each frame snaps this object onto the target and turns it to face the main camera; without a
 * target it stays where it is.
 */
using UnityEngine;

public class FollowTransform : MonoBehaviour {
	public Transform target;
	public Camera camera3D;

	void Update() {
		Reposition(Camera.main.transform);
	}

	public void Reposition(Transform focus) {
		if (target) {
			transform.position = target.transform.position;
			transform.LookAt(focus);
		}
	}
}
