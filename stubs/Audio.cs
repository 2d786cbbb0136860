// Stand-in for Unity's audio (UnityEngine, UnityEngine.Audio): clips are blank placeholders with a
// name and a length; each sound a source starts and each mixer value set is printed.
using System;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length;
    }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public float volume = 1;
        public float pitch = 1;
        float playingUntil;

        public bool isPlaying => Time.time < playingUntil;

        public void Stop() => playingUntil = 0;

        public void PlayOneShot(AudioClip clip)
        {
            playingUntil = Math.Max(playingUntil, Time.time + clip.length);
            Console.WriteLine($"Sound: {clip.name} (pitch {pitch:0.00})");
        }
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        public bool SetFloat(string name, float value)
        {
            Console.WriteLine($"Mixer: {name} = {value}");
            return true;
        }
    }
}
