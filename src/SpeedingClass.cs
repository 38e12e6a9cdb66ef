/*
 * Serializable holder for one speed limit value set at construction.
 */
using UnityEngine;

[System.Serializable]
public class SpeedingClass{
	public float speedLimit;
	public SpeedingClass(float speedLimit){
		this.speedLimit = speedLimit;
	}
}
