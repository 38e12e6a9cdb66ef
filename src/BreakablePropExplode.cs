/*
 * Makes a prop explode on its first trigger entry. The explosion hides the body, disables the
 * collider, launches each particle system with a start speed scaled by the selected car's speed,
 * and can also play a reward sound. The Exploded flag blocks repeat explosions until ResetProp
 * restores the body, collider, trap floor and sound component. With respawn set, a coroutine
 * checks the car's distance once a second and resets the prop once the car is more than 60 units
 * away. Enabling a prop that has already exploded also resets it.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class ParticleVisualsSetting
{
	public Color particleColor;
	public ParticleSystem particleSystem;
}

public class BreakablePropExplode : MonoBehaviour 
{
	public Collider myCollider;
	public GameObject body;
	public ParticleVisualsSetting[] particles;

	public float maxCollisionSpeed = 20f;
	
	[Header("ANIMATION SETTINGS")]
	public float minimunMaxParticleVelocity = 4f;
	public float maximumMaxParticleVelocity = 15f;
	public bool changeParticleColor = true;

	private bool Exploded = false;

	public bool isBluePrint;
	public BluePrintInfoTrigger bpInfo;


	[Header("RESPAWN OPTIONS")]
	public bool respawn = false;
	public const float THRESHOLD_DISTANCE = 60f;


	[Header("EMITER REPOSITION OPTIONS")]
	public Transform particleSystemParent;
	public bool reposition_active = false;
	public bool reposition_rotation_active = false;

	[Header("AUDIO SETTINGS")]
	public SoundBreakableProp soundBreakableProp;
	public bool emitRewardSound = false;
	public AudioClip rewardClip;
	public AudioSource rewardAudioSource;
	public float rewardDelay = 0;
	public float rewardVolume = 1;
	public float rewardPitch = 1;

	[Header("OPTIONAL - RESPAWN OPTIONS FOR TRAP")]
	public bool its_A_Trap = false;
	public BreakableFloorLogic trapLogic;

	private bool checkDistanceCoroutineRunning;
	private Transform carTransform;

	private void Awake()
	{
		if(myCollider == null) {
			Logger.LogError("BreakableProp-Explode no tiene collider - RedAlert", Color.red, this.gameObject);
		}

		carTransform = Singleton<ManagerCarLoader>.instance.selectedCarTransform;

		if( !carTransform )
			ManagerCarLoader.OnCarInstantiated += OnCarInstantiated;
	}

	private void OnEnable()
	{
		// Re-enabling an exploded prop restores it at once; otherwise a non-blueprint prop gets
		// back the collider that OnDisable turned off.
		if( Exploded )
			ResetProp();
		else if( !isBluePrint && myCollider )
			myCollider.enabled = true;

		// A blueprint prop gets its collider back here only while bpInfo exists and is active; an
		// exploded blueprint has already been re-enabled by ResetProp above.
		if (isBluePrint && bpInfo != null && bpInfo.bluePrintInfo.isActive) {
			if (myCollider)
				myCollider.enabled = true;
		}
	}

	private void OnDisable()
	{
		StopAllCoroutines();
		if( myCollider )
			myCollider.enabled = false;
	}

	protected virtual void OnTriggerEnter( Collider other )
	{
		if(reposition_active == true)
		{	
			Vector3 otherPosition = other.transform.position;
			// The emitter takes the entering collider's x and y but keeps its own z.
			Vector3 newPosition = new Vector3(otherPosition.x, otherPosition.y, particleSystemParent.position.z);
			particleSystemParent.position = newPosition;

		}
		if(reposition_rotation_active == true)
		{
			// Aims the emitter along the forward direction of the collider that entered.
			particleSystemParent.rotation = Quaternion.LookRotation(other.transform.forward);
		}

		// Repositioning runs on every entry, but the explosion plays only once until the prop is
		// reset.
		if( !Exploded )
			PlayExplosionEffect();

		Exploded = true;
	}

	public void PlayExplosionEffect()
	{
		if( changeParticleColor )
		{
			ChangeColor();
		}

		float velocity = Singleton<ManagerCarLoader>.instance.selectedCarInfo.currentCarStatus.GetCurrentVelocity();
		// With maxCollisionSpeed 20 and a car speed of 10, the factor is 0.5, giving Lerp(4, 15,
		// 0.5) = 9.5; speeds at or above 20 clamp to 15, and 0 gives 4.
		float factor = Mathf.InverseLerp(0f, maxCollisionSpeed, velocity);
		float maxParticleVelocity = Mathf.Lerp(minimunMaxParticleVelocity, maximumMaxParticleVelocity, factor);

		if(body)
			body.gameObject.SetActive(false);

		if( myCollider )
			myCollider.enabled = false;

		foreach( ParticleVisualsSetting particle in particles )
		{
			particle.particleSystem.startSpeed = maxParticleVelocity;
			// Turning off looping makes each system play a single cycle and stop.
			particle.particleSystem.loop = false;
			particle.particleSystem.Play();
		}

		if (emitRewardSound) {
			rewardAudioSource.clip = rewardClip;
			rewardAudioSource.loop = false;
			rewardAudioSource.volume = rewardVolume;
			rewardAudioSource.pitch = rewardPitch;
			// Waits rewardDelay seconds before the clip starts.
			rewardAudioSource.PlayDelayed (rewardDelay);
		}

		if( respawn )
		{
			StartCoroutine( CheckRespawnTime() );
		}
	}

	public void ResetProp()
	{
		if(body)
			body.gameObject.SetActive(true);

		if( myCollider )
			myCollider.enabled = true;
		
		if (its_A_Trap  && trapLogic)
			trapLogic.ResetBreakableFloorEffect ();
		
		if (soundBreakableProp) {
			soundBreakableProp.Reset ();
		}

		Exploded = false;
	}

	public void ChangeColor()
	{
		foreach( ParticleVisualsSetting particle in particles )
		{
			ParticleSystemRenderer colorPar = particle.particleSystem.GetComponent<ParticleSystemRenderer>();
			// Reading material gives each renderer its own material instance, so each system gets
			// its own tint.
			colorPar.material.SetColor("_Tint", particle.particleColor);
		}
	}
	
	private IEnumerator CheckRespawnTime()
	{
		while( true )
		{
			// Same 60-unit test as in BreakableProp; StopAllCoroutines ends this loop too.
			if( Vector3.Distance( transform.position, carTransform.position ) > THRESHOLD_DISTANCE )
			{
				ResetProp();
				StopAllCoroutines();
			}
			
			yield return new WaitForSeconds( 1 );
		}
	}

	private void OnCarInstantiated(Transform car)
	{
		carTransform = car.transform;
		ManagerCarLoader.OnCarInstantiated -= OnCarInstantiated;
	}
}
