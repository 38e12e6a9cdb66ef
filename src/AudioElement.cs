using UnityEngine;

/// <summary>
/// Sonido del interfaz con su clip.
/// </summary>
[System.Serializable]
public class AudioElement
{
    public GUIAudioClip type;
    public AudioClip clip;
}
