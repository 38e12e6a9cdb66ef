using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Drives WheelColliders directly from AI or follow inputs, and keeps the visual wheels and
/// callipers matched to the colliders.
/// </summary>
public class DRATAVIODummyCarsBehaviour : MonoBehaviour
{

	public TrafficCarType typeOfVehicle;
	#region BaseVehicle Variables
	//Class Private Variables
	public Rigidbody rb;
	private Vector3 accelerationPrev;
	private Vector3 accelerationDelta;
	#endregion
	#region BaseVehicle Public Editor Variables
	//This Class Public Editor Variables (Editor Variables are variables designed to be setup in the editor and not adjusted during runtime)
	[Header ("DRATAVIO - ITS PARAMETERS")]
	private bool upSideDown;
	public bool crashed;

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
	public List<AxesSimplePhysicsCarWheel> wheels;
	public List<AxesSimplePhysicsBrakeCalliper> callipers;
	public WheelCollider[] tractorWheels;
	public WheelCollider[] steeringWheels;


	public float velocityDelta = 0;

	#endregion
	#region Indicators Custom variables
	private bool blinking;


	#endregion
	#region AI Methods
	private float previousTime;
	private float deltaTime;
	#endregion
	#region Horn and Siren

	[Header ("Steering Settings")]
	[Range (0f, 1f)]
	public float SteerFactor;
	[Range (0f, 60f)]
	public float SteerLimit;


	private float steeringAngle;
	#endregion
	[Header ("Audio Manager")]
	public TrafficCarAudioManager audioManager;
	[Tooltip ("Multiplier for input addition based on rate of change of input")]
	#region Trailer

	#endregion
	#region Input Custom Variables

	public float deltaFactor = 10f;
	public float maxSpeed = 5;

	#endregion
	#region Pedal Custom Variables
	#endregion
	#region Physics Custom Variables

	[Header ("Motor Settings")]
	public float VelocityFactor = 2.0f;
	public float BrakeFactor = 0.1f;

	#endregion
	Vector3 colliderRotation = new Vector3 ();
	Vector3 calliperRotation = new Vector3 ();

	#region MonoBehaviours Methods
	private void OnEnable ()
	{
	}

	private void OnDisable ()
	{
	}

	private void Awake ()
	{
	}

	//this script: This is used to initialise anything
	private void Start ()
	{
		myTransform = transform;
		body = GetComponent<Rigidbody> ();
		// body and rb refer to the same Rigidbody.
		rb = GetComponent<Rigidbody> ();

		//Set Previous Time
		previousTime = Time.time;

		foreach (AxesSimplePhysicsBrakeCalliper calliper in callipers) {
			calliper.updatelocals ();
		}
	}

	//this script: This is used to update internal variables
	private void Update ()
	{
		foreach (AxesSimplePhysicsCarWheel wheel in wheels) {

			ApplyLocalPositionToVisuals (wheel.colliderWheel, wheel.visualWheel);
			DetectWheelSlip (wheel.colliderWheel);
		}
		foreach (AxesSimplePhysicsBrakeCalliper calliper in callipers) {
			ApplyLocalPositionToCalliper (calliper.colliderWheel, calliper.Calliper);
		}
	}

	#endregion
	#region AI Methods
	// Called every fixed framerate frame
	public void OnAIUpdate (float steering, float brake, float throttle, float speed, bool isUpSideDown, bool playerDetected = false)
	{
		// calculate delta time manually because fixedDeltaTime can change on the fly
		deltaTime = Time.time - previousTime;

		// Update Previous Time
		previousTime = Time.time;

		// Update Private Variables
		upSideDown = isUpSideDown;

		// Calculate AI Output
		if (crashed) {
			//If the car has crashed and is waiting then stop the car
			Accell (0, deltaTime);
			// The crashed and no-input cases are identical: zero throttle and full brake, while
			// steering still follows the AI.
			Brake (1, deltaTime, speed);
			SetSteering (steering);

		} else if (brake == 0 && throttle == 0) {
			//If brake and throttle are zero then also stop the car. Zero values mean no NPCs are nearby
			Accell (0, deltaTime);
			Brake (1, deltaTime, speed);
			SetSteering (steering);
		} else {
			Accell (throttle, deltaTime);
			Brake (brake, deltaTime, speed);
			SetSteering (steering);
		}

		// Wheel visuals and slip sound are also refreshed in Update, so this runs in both loops.
		foreach (AxesSimplePhysicsCarWheel wheel in wheels) {

			ApplyLocalPositionToVisuals (wheel.colliderWheel, wheel.visualWheel);
			DetectWheelSlip (wheel.colliderWheel);
		}
		foreach (AxesSimplePhysicsBrakeCalliper calliper in callipers) {
			ApplyLocalPositionToCalliper (calliper.colliderWheel, calliper.Calliper);
		}

		if (audioManager) {
			audioManager.ReproduceHornSound (playerDetected);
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
				blinking = false;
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
				blinking = false;
				turnRightLight.SetActive (false);
			}
		}
	}

	/// <summary>
	/// Toggles every 0.2 s, giving a 0.4 s on-off cycle. Both lights share one flag, so switching
	/// either off ends every running blink loop.
	/// </summary>
	IEnumerator LightBlinking (GameObject blinkingLight, float blinkingTiming)
	{
		blinking = true;
		while (blinking) {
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

	//Input Setters
	public void Brake (float brakeInput, float deltaTime, float speed)
	{
		// Torque is brakeInput * BrakeFactor, for example 1 * 0.1 = 0.1. Zero or negative input
		// gives no brake torque.
		velocityDelta = CalculateTorqueFromAceleration (brakeInput);
		foreach (WheelCollider w in tractorWheels) {
			if (brakeInput > 0) {
				w.brakeTorque = brakeInput * BrakeFactor;	
			} else {
				w.brakeTorque = 0;
			}

		}

		if (audioManager) {
			if (brakeInput > 0) {
				audioManager.ReproduceBrakeSound (brakeInput, speed);	
			} else {
				audioManager.ReproduceBrakeSound (0, speed);
			}

		}
	}

	public void Accell (float aceleration, float deltaTime)
	{
		// At or above maxSpeed (5 by default) motor torque is zeroed and no motor sound plays.
		// Otherwise torque = aceleration * VelocityFactor, for example 0.5 * 2 = 1.
		if (rb.velocity.magnitude >= maxSpeed) {
			foreach (WheelCollider w in tractorWheels) {
				w.motorTorque = 0;
			}
			return;
		}
		velocityDelta = CalculateTorqueFromAceleration (aceleration);
		foreach (WheelCollider w in tractorWheels) {
			w.motorTorque = velocityDelta;
		}
		if (audioManager) {
			
			audioManager.ReproduceMotorSound (aceleration);
		
		}
	}

	public void SetSteering (float steer)
	{
		// Input is scaled by SteerLimit: 0.5 with a limit of 30 gives 15 degrees.
		steeringAngle = steer * SteerLimit;
		foreach (WheelCollider w in steeringWheels) {
			w.steerAngle = steeringAngle;
		}
	}

	private void turnRight ()
	{
	}

	private void turnLeft ()
	{
	}

	private float CalculateVelocityDeltaFromAceleration (float aceleration, float deltaTime)
	{
		return aceleration * deltaTime * VelocityFactor;
	}

	private float CalculateTorqueFromAceleration (float aceleration)
	{
		return aceleration * VelocityFactor;
	}

	/// <summary>
	/// Moves and rotates the visual wheel to the pose of its wheel collider.
	/// </summary>
	/// <param name="collider">Wheel collider.</param>
	/// <param name="visualWheel">Visual wheel.</param>
	public void ApplyLocalPositionToVisuals (WheelCollider collider, Transform visualWheel)
	{
		Vector3 position;
		Quaternion rotation;
		// GetWorldPose includes suspension travel and wheel spin, so the visual wheel copies both.
		collider.GetWorldPose (out position, out rotation);

		visualWheel.transform.position = position;
		visualWheel.transform.rotation = rotation;
	}

	public void ApplyLocalPositionToCalliper (WheelCollider collider, Transform calliper)
	{
		// Only the z euler angle is copied from the collider, so the calliper keeps its own x and
		// y.
		colliderRotation = collider.transform.eulerAngles;
		calliperRotation = calliper.transform.eulerAngles;
		calliperRotation.z = colliderRotation.z;
		calliper.eulerAngles = calliperRotation;
	}

	public void DetectWheelSlip (WheelCollider wheelCollider)
	{
		// An airborne wheel reports zero slip, which silences the skid sound.
		float wheelSlip = 0;
		WheelHit hit;
		//DETERMINE WHEATHER WHEEL IS TOUCHING THE GROUND.. ISGROUNDED
		if (wheelCollider.GetGroundHit (out hit)) {
			wheelSlip = hit.sidewaysSlip;
		}
		//Slip sound should be outside of if condition, it must stop when car is stationary.
		if (audioManager) {
			audioManager.ReproduceWheelSkidSound (wheelSlip);
		}
	}



	#endregion
}
