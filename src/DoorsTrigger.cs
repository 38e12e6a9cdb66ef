/*
 * Any entering collider calls OpenDoor for open-type triggers and CloseDoor for every other type.
 */
using UnityEngine;

public class DoorsTrigger : MonoBehaviour 
{
	public DoorsAnimationBehaviour doorsAnimation;
	public doorTriggerType doorTriggerType;

	void OnTriggerEnter( Collider other ){
		if(doorTriggerType == doorTriggerType.open){
			doorsAnimation.OpenDoor ();
		} else {
			doorsAnimation.CloseDoor ();
		}
	}
}
