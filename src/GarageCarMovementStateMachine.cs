/*
 * Sets a car's follow target to the stop or exit point and toggles the car button; Start and
 * Initialize have empty bodies.
 */
using UnityEngine;

public class GarageCarMovementStateMachine : MonoBehaviour
{
	//
	// Fields
	//
	public Transform StartPoint;
	
	public Transform StopPoint;

	public Transform ExitPoint;
	
	public CarButton carButton;

	//
	// Methods
	//
	
	void Start ()
	{
	}
	
	public void Initialize()
	{
	}
	
	public void GoToStopPoint(DRATAVIOSimpleFollowBehaviour simpleFollowBehaviour)
	{
		simpleFollowBehaviour.targetToMove = StopPoint;
	}

	public void GoToExitPoint(DRATAVIOSimpleFollowBehaviour simpleFollowBehaviour)
	{
		simpleFollowBehaviour.targetToMove = ExitPoint;
	}

	public void SetCarButtonActive(bool active)
	{
		carButton.gameObject.SetActive(active);
	}
}
