/*
 * Moves the garage camera through a CameraTransition to one of two Transforms; Start sends it to
 * the general view first.
 */
using UnityEngine;

public class GarageCameraBehaviour : MonoBehaviour
{
	public CameraTransition cameraTransition;
	
	[Header("Camera Points")]
	public Transform generalViewPoint;
	
	public Transform detailViewPoint;
	
	private void Start()
	{
		CameraToGeneralView();
	}
	
	public void CameraToGeneralView()
	{
		this.cameraTransition.Move(this.generalViewPoint);
	}
	
	public void CameraToDetailView()
	{
		this.cameraTransition.Move(this.detailViewPoint);
	}
}
