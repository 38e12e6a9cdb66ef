using UnityEngine;

/// <summary>
/// Sonidos de un coche del tráfico: motor, frenada, derrape y claxon.
/// </summary>
public class TrafficCarAudioManager : MonoBehaviour {
    public AudioSource motorSound;
    public AudioSource brakeSound;
    public AudioSource skidSound;
    public AudioSource hornSound;
    public float minMotorPitch = 0.8f;
    public float maxMotorPitch = 1.6f;
    public float maxSpeed = 15f;    // m/s a la que la frenada suena a tope

    public void ReproduceMotorSound(float aceleration)
    {
        motorSound.pitch = Mathf.Lerp(minMotorPitch, maxMotorPitch, aceleration);
        if (!motorSound.isPlaying)
            motorSound.Play();
    }

    public void ReproduceBrakeSound(float brake, float speed)
    {
        brakeSound.volume = brake * Mathf.InverseLerp(0, maxSpeed, speed);
        Reproduce(brakeSound, brakeSound.volume > 0);
    }

    public void ReproduceWheelSkidSound(float slip)
    {
        skidSound.volume = Mathf.Clamp01(Mathf.Abs(slip));
        Reproduce(skidSound, skidSound.volume > 0);
    }

    public void ReproduceHornSound(bool playerDetected)
    {
        if (playerDetected && !hornSound.isPlaying)
            hornSound.Play();
    }

    void Reproduce(AudioSource source, bool play)
    {
        if (play && !source.isPlaying)
            source.Play();
        else if (!play)
            source.Stop();
    }
}
