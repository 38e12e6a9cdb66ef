/*
 * Controls one exposed parameter of GUIAudioController's master mixer from a 0–1 slider value,
 * with mute handling and a saved volume. OnEnable calls Init, which picks the parameter name from
 * audioGroup and applies the volume stored in ManagerPlayerSettigns. SetVol passes the slider
 * value through volCurve and GUIAudioController.GetVolumeFromSlider before writing it to the
 * mixer, and it can also save the value. The muted flag blocks writes to the mixer, while lastVol
 * remembers which volume to restore on unmute.
 */
using UnityEngine;
using UnityEngine.Audio;

public class AudioGroupController : MonoBehaviour
{
    private string exposedValueName;
    private float lastVol;

    public bool muted { get; set; }

    public AudioGroup audioGroup;
    public AnimationCurve volCurve;

    [Range(0f, 1f)]
    public float initialVol = 1f;


    void OnEnable()
    {
        Init();
    }

    public void Init()
    {
        switch (audioGroup)
        {
            case AudioGroup.MASTER: exposedValueName = "MasterVol"; break;
            case AudioGroup.MUSIC: exposedValueName = "MusicVol"; break;
            case AudioGroup.FX: exposedValueName = "FxVol"; break;
            case AudioGroup.CAR_FX: exposedValueName = "CarFxVol"; break;
            case AudioGroup.GAMEPLAY_FX: exposedValueName = "GameplayFxVol"; break;
            case AudioGroup.GUI: exposedValueName = "GuiFxVol"; break;
        }

        // On the first enable muted is still false, so SetVol really writes the saved volume to
        // the mixer. muted is set only afterwards, which makes a saved 0 count as muted.
        lastVol = Singleton<ManagerPlayerSettigns>.instance.GetAudioGroupVol(this);
        SetVol(lastVol, false);
        muted = lastVol == 0f;
    }

    public void SetVol(float sliderValue, bool saveInPlayerPrefs = true)
    {
        float curveValue = EvaluateCurve(sliderValue); 
        float realVol = GUIAudioController.GetVolumeFromSlider(curveValue);

        if (!muted) 
        { 
            Singleton<GUIAudioController>.instance.masterMixer.SetFloat(exposedValueName, realVol);
        }

        if (saveInPlayerPrefs)
        {
            Singleton<ManagerPlayerSettigns>.instance.SetAudioGroupVol(audioGroup, sliderValue);
            lastVol = Singleton<ManagerPlayerSettigns>.instance.GetAudioGroupVol(this);
        }
    }

    public void MuteUnmute()
    {
        if (!muted)
        {
            // Reads the volume before SetVol(0f), because that call saves 0 and then reloads
            // lastVol, which would otherwise lose the value to restore.
            float vol = Singleton<ManagerPlayerSettigns>.instance.GetAudioGroupVol(this);
            SetVol(0f);
            lastVol = vol;
            muted = true;
        }
        else
        {
            muted = false;
            SetVol(lastVol > 0f ? lastVol : initialVol);
        }
    }

    public void Mute()
    {
        if (!muted)
        {
            lastVol = Singleton<ManagerPlayerSettigns>.instance.GetAudioGroupVol(this);
            // Passes false so the saved setting keeps the old volume; only the mixer drops to the
            // curve's value at 0, unlike MuteUnmute, which saves the 0.
            SetVol(0f, false);
            muted = true;
        }
    }

    public void UnMute()
    {
        if(muted)
        {
            muted = false;
            SetVol(lastVol);
        }
    }

    private float EvaluateCurve(float value)
    {
        return volCurve.Evaluate(value);
    }
}
