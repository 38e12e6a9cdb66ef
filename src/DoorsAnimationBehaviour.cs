/*
 * Opens the doors by playing every rotation and position tween forward and closes them by playing
 * the tweens in reverse. OpenDoor does nothing until CloseDoor has run once, because only
 * CloseDoor sets openIsAllowed. Closing also activates EntryPoint if it is set.
 */
using UnityEngine;
public class DoorsAnimationBehaviour : MonoBehaviour 
{
	public TweenRotation[] rotateDoors;
	public TweenPosition[] moveDoors;
	public GameObject EntryPoint;

	bool openIsAllowed = false;

	public void OpenDoor()
	{
		if (!openIsAllowed)
			return;
		
		foreach(TweenRotation data in rotateDoors){
			data.PlayForward ();
		}
		foreach(TweenPosition data in moveDoors){
			data.PlayForward ();
		}
	}

	public void CloseDoor()
	{
		openIsAllowed = true;
		foreach(TweenRotation data in rotateDoors){
			data.PlayReverse ();
		}
		foreach(TweenPosition data in moveDoors){
			data.PlayReverse ();
		}
		if (EntryPoint){
			EntryPoint.SetActive (true);
		}
	}
}
