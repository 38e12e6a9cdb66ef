/*
 * Records each piece's world pose and layer at Start, so that BreakableProp.Restart can put the
 * piece back through ResetState. CreatePhysics adds a Rigidbody with the parent's mass and drag.
 * On its first collision afterward, the piece tells the parent it crashed and, if the parent
 * disallows collisions after a crash, moves to the no-player-car layer.
 */
using UnityEngine;

public class BreakablePropChild : MonoBehaviour 
{
	public BreakableProp parentBreakableProp;

	public Quaternion initialRotation { get; set; }
	public Vector3 initialPosition { get; set; }
	public int initialLayer { get; set; }
	private Rigidbody myRigidbody { get; set; }

	private bool crashChecked;

	private void Start()
	{
		initialPosition = transform.position;
		initialRotation = transform.rotation;
		initialLayer = gameObject.layer;
	}

	public void ResetState()
	{
		transform.rotation = initialRotation;
		transform.position = initialPosition;
		gameObject.layer = initialLayer;
		crashChecked = false;
	}
	
	public void CreatePhysics( float mass, float drag )
	{
		myRigidbody = gameObject.AddComponent<Rigidbody>();
		myRigidbody.mass = mass;
		myRigidbody.drag = drag;
		// A sleeping body stays still until something wakes it.
		myRigidbody.Sleep();
	}

	public void EnablePhysics( bool collisionableAfterCrash )
	{
		if( !collisionableAfterCrash )
			gameObject.layer = BreakableProp.NO_PLAYER_CAR_LAYER;
	}

	private void OnCollisionEnter( Collision coll )
	{
		if( !crashChecked )
		{
			if( !parentBreakableProp )
			{
				Logger.LogError( "Crashable " + gameObject.name + " con variable parent nula" );
				return;
			}

			if( !parentBreakableProp.crashed )
				parentBreakableProp.Crash();

			EnablePhysics(parentBreakableProp.collisionableAfterCrash);
			// Limits this handling to once per ResetState.
			crashChecked = true;
		}
	}
}
