/*
 * Holds three scene object references for camera positions, assigned in the Inspector.
 */
using UnityEngine;

public class CarDummyCameraWorkshop : MonoBehaviour 
{
	public GameObject BodyCameraPosition;
	
	public GameObject WindScreenCameraPosition;
	
	public GameObject WheelCoverCameraPosition;
}
