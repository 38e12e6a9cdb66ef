/*
 * Keeps a group of breakable pieces dormant until a collider on the detector layer enters its
 * trigger. It then gives each piece a sleeping Rigidbody, moves itself to the player-car-only
 * layer, disables its trigger and checks the car's distance once a second. Once the car is more
 * than 60 units away, Restart removes the pieces' Rigidbodies, puts them back in their recorded
 * poses and re-arms the trigger, layer, sound and score. The car transform comes from the loader
 * singleton or, if it is not set yet, from a one-time OnCarInstantiated subscription.
 */
using System.Collections;
using UnityEngine;

[RequireComponent (typeof(Collider))]
public class BreakableProp : MonoBehaviour 
{
	private Transform carTransform;
	public const float THRESHOLD_DISTANCE = 60f;

	public const int CRASHABLE_OFF_LAYER = 18;
	public const int ONLY_WITH_PLAYER_CAR_LAYER = 13;
	public const int CRASHABLE_DETECTOR_LAYER = 19;

	public const int DEFAULT_LAYER = 0;
	public const int PLAYER_LAYER = 9;
	public const int NO_PLAYER_CAR_LAYER = 21;
	public const int CRASHABLE_ON_LAYER = 20;
	public bool physicsEnabled;

	public float mass = 0.1f;
	public float drag = 0.1f;
	public bool collisionableAfterCrash = true;
	public ScoreBreakableProp scoreBreakableProp;

	public BreakablePropChild[] pieces;
	public Collider myCollider;
	public SoundBreakableProp soundBreakableProp;
	public ScoreBreakableProp scoreBreakabeProp;

	private bool checkDistanceCoroutineRunning;

	public bool crashed { get; set; }

	private void Awake()
	{
		carTransform = Singleton<ManagerCarLoader>.instance.selectedCarTransform;

		if( !carTransform )
			ManagerCarLoader.OnCarInstantiated += OnCarInstantiated;

		if(myCollider == null) {
			Logger.LogError("El padre del crashable no tiene un trigger... :( :( :(...", Color.red, this.gameObject);
		}
	}

	private void OnDisable()
	{
		// Ends the distance check started in OnTriggerEnter; the pieces keep whatever state they
		// had.
		StopAllCoroutines();
	}

	private void OnCarInstantiated(Transform car)
	{
		carTransform = car.transform;
		ManagerCarLoader.OnCarInstantiated -= OnCarInstantiated;
	}

	public void Restart()
	{
		foreach( BreakablePropChild piece in pieces )
		{
			// Removing the Rigidbody takes the piece out of simulation; CreatePhysics adds a new
			// one on the next detector entry.
			Destroy( piece.GetComponent<Rigidbody>() );
			piece.GetComponent<BreakablePropChild>().ResetState();
		}
		myCollider.enabled = true;
		gameObject.layer = CRASHABLE_OFF_LAYER;
		physicsEnabled = false;

		if (soundBreakableProp) {
			soundBreakableProp.Reset ();
		}
		if (scoreBreakabeProp) {
			scoreBreakabeProp.ResetBreakablePropScore ();
		}
	}

	protected virtual void OnTriggerEnter( Collider other )
	{
		if( other.gameObject.layer == CRASHABLE_DETECTOR_LAYER )
		{
			CreatePhysics();
			gameObject.layer = ONLY_WITH_PLAYER_CAR_LAYER;
			StartCoroutine( CheckCarDistance() );
			// The trigger stays off until Restart, so later detector entries cannot add physics a
			// second time.
			myCollider.enabled = false;
		}
	}

	public void CreatePhysics()
	{
		foreach( BreakablePropChild piece in pieces )
		{
			piece.CreatePhysics( mass, drag );
		}
	}

	public void Crash()
	{
		// physicsEnabled is the only state Crash sets; Restart clears it.
		physicsEnabled = true;
	}

	private IEnumerator CheckCarDistance()
	{
		while( true )
		{
			// At 61 units the prop restarts; at exactly 60 it keeps polling. StopAllCoroutines
			// also ends this loop.
			if( Vector3.Distance( transform.position, carTransform.position ) > THRESHOLD_DISTANCE )
			{
				Restart();
				StopAllCoroutines();
			}
			
			yield return new WaitForSeconds( 1 );
		}
	}
}
