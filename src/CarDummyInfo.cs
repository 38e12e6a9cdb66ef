/*
 * Links a garage display car to its status, follow behaviour, camera points and list slot;
 * CheckCarID compares a given id with the status's carID.
 */
using UnityEngine;

public class CarDummyInfo : MonoBehaviour
{
	//
	// Fields
	//
	public CarStatus dummyCarStatus;
	
	public DRATAVIOSimpleFollowBehaviour followBehaviour;
	
	// The position in the list
	public int arrayIndex;

	public CarDummyCameraWorkshop carDummyCameraWorkshop;
	
	//
	// Methods
	//
	
	public bool CheckCarID(int carID)
	{
		if(carID == dummyCarStatus.carID)
		{
			return true;
		}
		else
		{
			return false;
		}
	}
}
