// Stand-in for UnityEngine's AudioSource, AudioClip and UnityEngine.Audio.AudioMixer (Unity audio): playback state only, nothing is heard; a clip plays for its length in game time.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public partial class AudioClip : Object
    {
        public float length;
    }

    public partial class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f, pitch = 1f;
        public bool loop;
        bool playing;
        float startAt;

        public bool isPlaying
        {
            get { return playing && clip != null && (loop || Time.time < startAt + clip.length / Math.Max(Math.Abs(pitch), 0.01f)); }
        }
        public void Play() { PlayDelayed(0f); }
        public void PlayDelayed(float delay) { playing = true; startAt = Time.time + delay; }
        public void Stop() { playing = false; }
    }
}

namespace UnityEngine.Audio
{
    public partial class AudioMixer : Object
    {
        readonly Dictionary<string, float> values = new Dictionary<string, float>();
        public bool SetFloat(string name, float value) { values[name] = value; return true; }
        public bool GetFloat(string name, out float value) { return values.TryGetValue(name, out value); }
    }
}
