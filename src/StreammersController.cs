/*
 * Each time a car is instantiated while this component is enabled, reparents this object to the
 * car at its local origin and activates every streammer transform.
 */
using UnityEngine;

public class StreammersController : MonoBehaviour 
{
	[SerializeField] private Transform[] streammers;

	private void OnEnable()
	{
		ManagerCarLoader.OnCarInstantiated += OnCarInstantiated;
	}

	private void OnDisable()
	{
		ManagerCarLoader.OnCarInstantiated -= OnCarInstantiated;
	}

	private void OnCarInstantiated(Transform car)
	{
		transform.parent = car;
		transform.localPosition = Vector3.zero;
		 
		foreach (Transform streammer in streammers)
			streammer.gameObject.SetActive(true);
	}
}
