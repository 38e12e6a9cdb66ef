/*
 * Raises the static OnBreakablePropHit event with this prop's value when a collider with an
 * attached Rigidbody enters. It then disables its own collider, so it reports only once until
 * ResetBreakablePropScore turns the collider back on.
 */
using UnityEngine;

public class ScoreBreakableProp : MonoBehaviour {

	public delegate void BreakablePropHit (BreakablePropValue value);
	public static event BreakablePropHit OnBreakablePropHit;

	public BreakablePropValue breakablePropValue;
	public Collider myCollider;
	bool broken;

	private void OnTriggerEnter( Collider other )
	{
		if (other.attachedRigidbody == null)
			return;
		
		myCollider.enabled = false;
		Crashed ();
	}

	public void Crashed()
	{
		broken = true;
		if( OnBreakablePropHit != null )
			OnBreakablePropHit( breakablePropValue );
	}

	public void ResetBreakablePropScore()
	{
		myCollider.enabled = true;
		broken = false;
	}
}
