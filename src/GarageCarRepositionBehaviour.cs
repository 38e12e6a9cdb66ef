/*
 * Moves a car Transform to the spawn point given by Initialize and activates it, or to the despawn
 * point and deactivates it.
 */
using UnityEngine;

public class GarageCarRepositionBehaviour : MonoBehaviour 
{
	//
	// Fields
	//
	public Transform despawnPoint;
	
	private Transform spawnPoint;
	
	//
	// Methods
	//
	public void Initialize(Transform spawnPoint)
	{
		this.spawnPoint = spawnPoint;
	}
	
	public void SetCarAtSpawnPoint(Transform car)
	{
		// Initialize must run first, or spawnPoint has not been assigned.
		car.position = spawnPoint.position;
		car.rotation = spawnPoint.rotation;
		
		car.gameObject.SetActive(true);
	}
	
	public void SetCarAtDespawnPoint(Transform car)
	{
		car.position = despawnPoint.position;
		car.rotation = despawnPoint.rotation;

		car.gameObject.SetActive(false);
	}
}
