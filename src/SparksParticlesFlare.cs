/*
 * Shows the flare object briefly whenever ActiveFlare is called and hides it again after
 * timeToDisableFlare seconds (0.05 by default). It also keeps the flare hidden whenever the
 * particle system is not playing.
 */
using System.Collections;
using UnityEngine;

public class SparksParticlesFlare : MonoBehaviour {
	private ParticleSystem particles;
	[SerializeField]
	private GameObject flare;
	[SerializeField]
	private float timeToDisableFlare = 0.05f;

	private void Start() {
		flare.SetActive(false);
		particles = GetComponent<ParticleSystem>();
	}

	private void Update() {
		if (!particles.isPlaying) {
			flare.SetActive(false);
		}
	}

	public void ActiveFlare() {
		StartCoroutine(DisableFlare());
	}


	IEnumerator DisableFlare() {
		if (flare != null) {
			flare.SetActive(true);
			yield return new WaitForSeconds(timeToDisableFlare);
			flare.SetActive(false);
		}	
	}
}
