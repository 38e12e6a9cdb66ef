/*
 * Sets isDaily to true at Start. Only if the static OnSightseeingReached event already has
 * subscribers at that moment, it raises the event with that value five seconds later.
 */
using System.Collections;
using UnityEngine;

public class SightseeingPoints : MonoBehaviour 
{
	public bool isDaily
	{
		get;
		set;
	}

	public delegate void SightseeingReached( bool isDaily );
	public static event SightseeingReached OnSightseeingReached;

	private void Start()
	{
		isDaily = true;

		if( OnSightseeingReached != null )
			StartCoroutine ( TEST() );
	}

	private IEnumerator TEST()
	{
		yield return new WaitForSeconds( 5f );

		if( OnSightseeingReached != null )
			OnSightseeingReached( isDaily );
	}
}
