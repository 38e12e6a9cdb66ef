using UnityEngine;

/// <summary>
/// Efectos de sonido fuera del interfaz: la ruleta y los del coche.
/// </summary>
public class EffectsAudioController : MonoBehaviour
{
    public AudioSource effectsAudioSource;
    public AudioSource rouletteBucleAudioSource;

    public AudioClip rouletteIn;
    public AudioClip rouletteBucle;
    public AudioClip rouletteOut;
    public AudioClip rouletteWin;

    /// <summary>
    /// La ruleta empieza a girar: sonido de entrada y el bucle mientras gira.
    /// </summary>
    public void PlayRouletteIn()
    {
        Play(rouletteIn);
        rouletteBucleAudioSource.clip = rouletteBucle;
        rouletteBucleAudioSource.loop = true;
        rouletteBucleAudioSource.Play();
    }

    public void PlayRouletteOut()
    {
        Play(rouletteOut);
    }

    public void PlayRouletteWin()
    {
        RouletteBucleStop();
        Play(rouletteWin);
    }

    public void RouletteBucleStop()
    {
        rouletteBucleAudioSource.Stop();
    }

    /// <summary>
    /// Silencia el grupo de efectos del coche en el mezclador.
    /// </summary>
    public void muteCarEffects()
    {
        Singleton<GUIAudioController>.instance.masterMixer.SetFloat("CarFxVol", GUIAudioController.GetVolumeFromSlider(0f));
    }

    void Play(AudioClip clip)
    {
        effectsAudioSource.Stop();
        effectsAudioSource.clip = clip;
        effectsAudioSource.Play();
    }
}
