/*
 * Holds two camera Transforms assigned in the Inspector, with no behaviour.
 */
using UnityEngine;

public class GarageCarPosition : MonoBehaviour {
	
	public Transform cameraTransform, cameraTransformStart;
}
