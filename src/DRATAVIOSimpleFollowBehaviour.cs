/*
 * On each physics step, drives a DRATAVIODummyCarsBehaviour toward targetToMove, measuring angles
 * from the car's right axis. It does nothing while there is no target.
 */
using UnityEngine;

public class DRATAVIOSimpleFollowBehaviour : MonoBehaviour {
	public Transform targetToMove;
	public DRATAVIODummyCarsBehaviour carBehaviour;
	public float maxSpeed = 2f;
	public float accelerationFactor = 1f;
	public float brakeFactor =1f;
	public float minimunDistanceToTarget = 0.5f;

	void FixedUpdate () {
		AIbehaviour ();
	}

	void AIbehaviour () {

		if (targetToMove)
		{
			Vector3 direction = targetToMove.transform.position - carBehaviour.rb.gameObject.transform.position;
			float distance = direction.magnitude;
			float forwardAmount = Vector3.Angle (carBehaviour.rb.gameObject.transform.right, direction);
			if (Vector3.Cross ( carBehaviour.rb.gameObject.transform.right, direction).y > 0) 
			{
				forwardAmount = -forwardAmount;
			}
			float angleToDir = Vector3.Angle (carBehaviour.rb.gameObject.transform.right, direction);
			if (Vector3.Cross (carBehaviour.rb.gameObject.transform.right, direction).y > 0) 
			{
				angleToDir = -angleToDir;
			}
			// The signed angle is negated when the cross product's y is positive. Throttle is its
			// sine times accelerationFactor, so 0° gives no throttle and ±90° gives
			// ±accelerationFactor.
			float aceleration = Mathf.Sin (Mathf.Deg2Rad*angleToDir) * accelerationFactor;
			float brake = 0;
			// Within minimunDistanceToTarget, throttle drops to zero and brakeFactor is applied.
			if (distance <= minimunDistanceToTarget) {
				brake = brakeFactor;
				aceleration = 0;
			} else {
				brake = 0;
			}

			// forwardAmount equals angleToDir, so steering is 1 when the target lies along the
			// right axis and 0 when it is perpendicular.
			float fwa = Mathf.Cos (forwardAmount*Mathf.Deg2Rad);

			carBehaviour.Accell (aceleration, Time.fixedDeltaTime);
			//Brake behaviour
			carBehaviour.Brake (brake, Time.fixedDeltaTime, carBehaviour.rb.velocity.magnitude);
			carBehaviour.SetSteering (fwa);
		}
	}
}
