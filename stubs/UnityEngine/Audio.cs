// Stand-in for the Unity engine: clips and sources without sound. A playing source's time advances
// with each frame, and it stops at its clip's end.
namespace UnityEngine
{
    public class AudioClip : Object
    {
        /// <summary>Seconds; the host gives it.</summary>
        public float length { get; set; }
    }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public bool loop;
        public bool playOnAwake = true;
        public float volume = 1;
        public float time;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            time = 0;
            isPlaying = clip != null;
        }

        public void Stop()
        {
            time = 0;
            isPlaying = false;
        }

        internal void Advance(float seconds)
        {
            if (!isPlaying) return;
            time += seconds;
            if (time < clip.length) return;
            if (loop) time -= clip.length;
            else Stop();
        }
    }
}
