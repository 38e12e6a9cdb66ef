/*
 * Plays the configured clip through the selected car's status when a collider with a Rigidbody
 * enters. Volume and pitch are interpolated from that body's speed. noSound blocks repeats until
 * OnEnable or Reset clears it.
 */
using UnityEngine;

[System.Serializable]
public class BreakablePropSoundConfiguration 
{
	public AudioClip clip;
	public Vector2 MinMaxVolume;
	public Vector2 MinMaxPitch;
	public float maxSpeed = 60;
}

public class SoundBreakableProp : MonoBehaviour 
{
	public BreakablePropSoundConfiguration soundConfiguration;

	private float normalizedVelocity;
	private float volume;
	private float pitch;
	private bool noSound = true;

	void OnEnable()
	{
		noSound = false;
	}

	private void OnTriggerEnter( Collider other )
	{
		if (noSound)
			return;

		if (other.attachedRigidbody == null)
			return;

		if (other.attachedRigidbody != null)
		{
			// With maxSpeed 60 and a body speed of 30, the result is 0.5, so volume and pitch sit
			// midway between their x (min) and y (max) values; speeds of 60 or more use the max.
			normalizedVelocity = Mathf.InverseLerp(0, soundConfiguration.maxSpeed, other.attachedRigidbody.velocity.magnitude );
		}
		else
		{
			normalizedVelocity = 1;
		}
			
		volume = Mathf.Lerp(soundConfiguration.MinMaxVolume[0], soundConfiguration.MinMaxVolume[1], normalizedVelocity );
		pitch = Mathf.Lerp(soundConfiguration.MinMaxPitch[0], soundConfiguration.MinMaxPitch[1], normalizedVelocity );
		
		Singleton<ManagerCarLoader>.instance.selectedCarStatus.PlayBreakableOjbectSound(soundConfiguration.clip, volume, pitch );
		noSound = true;
	}
	
	public void Reset()
	{
		noSound = false;
	}
}
