using UnityEngine;

/// <summary>
/// ChangeColor sets both the particle start colour and the renderer material's _ColorTint, so
/// emitted particles and the shader tint match.
/// </summary>
public class RubbishParticles : MonoBehaviour {
	private ParticleSystem particles;
	private ParticleSystemRenderer particlesRender;
	private Color particleColor;

	private void Awake() {
		particles = GetComponent<ParticleSystem>();
		particlesRender = GetComponent<ParticleSystemRenderer>();
	}

	public void ChangeColor(Color color) {
		particleColor = color;
		particles.startColor = particleColor;
		// Reading .material gives this renderer its own material copy, so other renderers that
		// share the asset keep their tint.
		particlesRender.material.SetColor("_ColorTint", color);
	}
}
