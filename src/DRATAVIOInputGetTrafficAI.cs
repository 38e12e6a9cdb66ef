using UnityEngine;
using System.Collections;

/// <summary>
/// Forwards the output of the traffic AI to the vehicle controller inputs and drives the indicator lights.
/// </summary>
[DisallowMultipleComponent]
[AddComponentMenu ("SeldeTra AI Physics/AXES TrafficAI Input Getter", 2)]
public class DRATAVIOInputGetTrafficAI : MonoBehaviour
{
	#region BaseVehicle Variables
	//Class Private Variables
	//In this TSTrafficAI is based on VehicleParents.
	TSTrafficAI trafficAI;
	VehicleParent vp;
	MobileInput setter;
	private Vector3 accelerationPrev;
	private Vector3 accelerationDelta;
	#endregion
	#region BaseVehicle Public Editor Variables
	//This Class Public Editor Variables (Editor Variables are variables designed to be setup in the editor and not adjusted during runtime)
	[Header ("DRATAVIO - ITS PARAMETERS")]
	private bool upSideDown;
	public bool crashed;

	public float steerFactor = 1f;
	public float flipFactor = 1f;
	public bool useAccelerometer = true;


	private Vector3 localspeed;
	#endregion
	#region Custom Editor Variables
	[Header ("Indicators Objects Reference")]
	public GameObject turnRightLight;
	public GameObject turnLeftLight;

	#endregion
	#region Vehicle Custom Variables
	//Class Variables
	//Private variables hidden by global scope

	/// <summary>
	/// Cached reference to this object's transform
	/// </summary>
	private Transform myTransform;
	/// <summary>
	/// Used to get vehicle Speed
	/// </summary>
	private float speed;
	/// <summary>
	/// Reference to Rigidbody
	/// </summary>
	private Rigidbody body;

	#endregion
	#region Indicators Custom variables
	private bool blinkingLeft;
	private bool blinkingRight;


	#endregion
	#region AI Methods

	#endregion
	#region Horn and Siren



	#endregion
	#region Trailer

	#endregion
	#region Input Custom Variables
	[Tooltip ("Multiplier for input addition based on rate of change of input")]
	public float deltaFactor = 10f;

	#endregion

	#region MonoBehaviours Methods
	/// <summary>
	/// Awake runs before OnEnable, so trafficAI has already been fetched here.
	/// </summary>
	private void OnEnable ()
	{
		trafficAI.OnTurnLeft += OnTurnLeft;
		trafficAI.OnTurnRight += OnTurnRight;
	}

	private void OnDisable ()
	{
		trafficAI.OnTurnLeft -= OnTurnLeft;
		trafficAI.OnTurnRight -= OnTurnRight;
	}

	private void Awake ()
	{
		trafficAI = GetComponent<TSTrafficAI> ();
	}

	//this script: This is used to initialise anything
	private void Start ()
	{
		myTransform = transform;
		body = GetComponent<Rigidbody> ();
		vp = GetComponent<VehicleParent> ();
		setter = FindObjectOfType<MobileInput> ();
		if (trafficAI != null) {
			// These subscriptions are made once in Start, regardless of enable state, unlike the
			// indicator events.
			trafficAI.OnUpdateAI += OnAIUpdate;
			trafficAI.UpdateCarSpeed += UpdateCarSpeed;
		}
	}

	#endregion
	#region AI Methods
	// Called every fixed framerate frame
	public void OnAIUpdate (float steering, float brake, float throttle, float speed, bool isUpSideDown, bool playerDetected = false)
	{
		// Update Private Variables
		upSideDown = isUpSideDown;

		// Calculate AI Output
		if (crashed) {
			//If the car has crashed and is waiting then stop the car
			vp.SetAccel (0);
			// Crashed: normal brake off, e-brake full, steering centred.
			vp.SetBrake (0);
			vp.SetEbrake (1f);
			vp.SetBoost (false);
			vp.SetSteer (0);

		} else if (brake == 0 && throttle == 0) {
			//If brake and throttle are zero then also stop the car. Zero values mean no NPCs are nearby
			vp.SetAccel (0);
			// No nearby NPCs: the e-brake is held but steering still follows the AI.
			vp.SetBrake (0);
			vp.SetEbrake (1f);
			vp.SetBoost (false);
			vp.SetSteer (steering);
		} else {
			// The AI brake value drives the e-brake, the normal brake is always 0 and boost is
			// always off.
			vp.SetAccel (throttle);
			vp.SetBrake (0);
			vp.SetEbrake (brake);
			vp.SetBoost (false);
			vp.SetSteer (steering);
		}

	}

	// Get Car Speed
	public void UpdateCarSpeed (out float carSpeed)
	{
		//this script: This is used to update internal variables
		localspeed = myTransform.InverseTransformDirection (body.velocity);
		// InverseTransformDirection ignores scale, so this magnitude equals the world speed.
		speed = carSpeed = localspeed.magnitude;
	}

	#endregion
	#region Indicator Methods
	private void OnTurnLeft (bool isTurning)
	{
		if (turnLeftLight != null) {
			if (isTurning) {
				StartCoroutine (LightBlinking (turnLeftLight, 0.2f));
			} else {
				blinkingLeft = false;
				turnLeftLight.SetActive (false);
			}
		}
	}

	private void OnTurnRight (bool isTurning)
	{
		if (turnRightLight != null) {
			if (isTurning) {
				StartCoroutine (LightBlinking (turnRightLight, 0.2f));
			} else {
				blinkingRight = false;
				turnRightLight.SetActive (false);
			}
		}
	}

	/// <summary>
	/// Each light has its own flag. The light is identified by reference against turnLeftLight, and
	/// any other object uses the right flag.
	/// </summary>
	IEnumerator LightBlinking (GameObject blinkingLight, float blinkingTiming)
	{
		bool left = blinkingLight == turnLeftLight;
		if (left) blinkingLeft = true; else blinkingRight = true;
		while (left ? blinkingLeft : blinkingRight) {
			if (blinkingLight.activeSelf) {
				blinkingLight.SetActive (false);
			} else {
				blinkingLight.SetActive (true);
			}
			yield return new WaitForSeconds (blinkingTiming);
		}
		blinkingLight.SetActive (false);
	}

	#endregion
	#region Class Methods
	public void OnTurningRight (bool isTurning)
	{
	}

	#endregion
}
