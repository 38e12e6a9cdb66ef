/*
 * Scales, raises and turns an object by its squared distance from the selected car's camera
 * reference: it spins in place when close and faces the camera otherwise. Two coroutines started
 * on enable share the distance and a flag. One refreshes the distance, scale and height every 0.02
 * s, and the other turns that distance into the rotation flag every frame.
 */
using UnityEngine;
using System.Collections;

public class LookAtPlayer : MonoBehaviour {

	[Header("Escalas")]
	public float smallScale;
	public float bigScale;
	[Header("Alturas")]
	public float initHigh;
	public float targetHigh;
	[Header("Distancias a jugador")]
	public float maxDistance;
	float sqrMaxDistance;
	public float minDistance;
	float sqrMinDistance;
	public float distanceToStartRotation;
	private float sqrDistanceToStartRotation;

	float distanteToPlayer;
	float lerpScale;
	float lerpHigh;

	Transform playerTransform;
	bool rotationFlag;
	[Header("Rotation")]
	public float speed = 50f;
	public Vector3 axes = Vector3.up;


	void Start()
	{
		// The thresholds are squared once so they can be compared directly with sqrMagnitude, with
		// no square root on each update.
		sqrMaxDistance = maxDistance * maxDistance;
		sqrMinDistance = minDistance * minDistance;

		sqrDistanceToStartRotation = distanceToStartRotation * distanceToStartRotation;
	}

	void OnDisable()
	{
		StopAllCoroutines();
	}

	void OnEnable()
	{
		StartCoroutine(CheckDistanceRotation());
		StartCoroutine(DistanceBehaviour());
	}

	IEnumerator CheckDistanceRotation()
	{
		// Work waits one frame because OnEnable runs before Start, so the squared thresholds would
		// still be zero.
		yield return null;

		while(true)
		{
			if(distanteToPlayer < sqrDistanceToStartRotation)
				rotationFlag = true;
			else
				rotationFlag = false;
			yield return null;
		}
	}

	IEnumerator DistanceBehaviour()
	{
		yield return null;

		while(true)
		{
			if(rotationFlag)
			{
				transform.localRotation = new Quaternion(0, transform.localRotation.y, 0, transform.localRotation.w);
				transform.Rotate(axes * speed * Time.deltaTime);
			}
			else
			{
				transform.LookAt(playerTransform, Vector3.up);
			}

			// Waits until a car is loaded before reading its camera reference.
			while(Singleton<ManagerCarLoader>.instance.selectedCarStatus == null)
			{
				yield return null;
			}

			playerTransform = Singleton<ManagerCarLoader>.instance.selectedCarStatus.cameraReference.transform;

			distanteToPlayer = (transform.position - playerTransform.position).sqrMagnitude;

			// Inside the minimum distance neither scale nor height is updated, so the last values
			// stay.
			if (distanteToPlayer > sqrMinDistance){
				GetLerpScale();
				transform.localScale = new Vector3(lerpScale, lerpScale, lerpScale);
				transform.localPosition = new Vector3(transform.localPosition.x, lerpHigh, transform.localPosition.z);
			}
			if(distanteToPlayer > sqrMaxDistance){
				transform.localScale = new Vector3(bigScale, bigScale, bigScale);
				transform.localPosition = new Vector3(transform.localPosition.x, initHigh, transform.localPosition.z);
			}

			yield return new WaitForSeconds(0.02f);
		}
	}

	void GetLerpScale()
	{
		// Interpolates on squared distances. With min 2 and max 10, a distance of 6 gives t =
		// (36-4)/(100-4) = 0.33, so scales from 1 to 4 yield 2.
		lerpScale = Mathf.Lerp(smallScale, bigScale, (distanteToPlayer - sqrMinDistance) / (sqrMaxDistance - sqrMinDistance));
		lerpHigh = Mathf.Lerp(targetHigh, initHigh, (distanteToPlayer - sqrMinDistance) / (sqrMaxDistance - sqrMinDistance));
	}

	void OnCarInstantiated(Transform playerTransform)
	{
		Debug.Log("ESTA ES LA CAMARA!");
		Debug.Log(string.Empty + Singleton<ManagerCarLoader>.instance.selectedCarStatus.cameraReference.transform);
	}
}
