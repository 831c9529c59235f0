// Stands in for UnityEngine.AudioClip, AudioSource and AudioListener: a clip holds its samples (a .wav file's
// length, or what SetData gives); a source "plays" its clip for the clip's length on the engine's clock.
using System;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        float[] data = new float[0];

        public int samples { get; private set; }
        public int channels { get; private set; } = 1;
        public int frequency { get; private set; } = 44100;

        /// <summary>Seconds: samples / frequency.</summary>
        public float length
        {
            get { return frequency == 0 ? 0f : (float)samples / frequency; }
        }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            AudioClip c = new AudioClip();
            c.name = name;
            c.samples = lengthSamples;
            c.channels = channels;
            c.frequency = frequency;
            c.data = new float[lengthSamples * channels];
            return c;
        }

        public bool SetData(float[] data, int offsetSamples)
        {
            if (data == null) return false;
            int start = offsetSamples * channels;
            for (int i = 0; i < data.Length && start + i < this.data.Length; i++) this.data[start + i] = data[i];
            return true;
        }

        /// <summary>The clip of a PCM .wav file (its format and length); an empty clip when the file isn't one.</summary>
        internal static AudioClip FromWav(string name, byte[] wav)
        {
            AudioClip c = new AudioClip();
            c.name = name;
            if (wav.Length < 12 || wav[0] != 'R' || wav[1] != 'I' || wav[2] != 'F' || wav[3] != 'F') return c;
            int bits = 16;
            for (int i = 12; i + 8 <= wav.Length;)
            {
                string id = System.Text.Encoding.ASCII.GetString(wav, i, 4);
                int size = BitConverter.ToInt32(wav, i + 4);
                if (id == "fmt " && i + 24 <= wav.Length)
                {
                    c.channels = Math.Max(1, (int)BitConverter.ToInt16(wav, i + 10));
                    c.frequency = BitConverter.ToInt32(wav, i + 12);
                    bits = Math.Max(8, (int)BitConverter.ToInt16(wav, i + 22));
                }
                else if (id == "data")
                {
                    size = Math.Min(size, wav.Length - i - 8);
                    c.samples = size / (c.channels * bits / 8);
                    // Only the format and length are read here, so every sample stays zero; a clip
                    // Unity imports from a .wav holds the file's audio.
                    c.data = new float[c.samples * c.channels];
                    break;
                }
                i += 8 + size + (size & 1);
            }
            return c;
        }
    }

    public class AudioSource : Behaviour
    {
        [SerializeField]
        AudioClip mClip;
        [SerializeField]
        float mVolume = 1f;
        [SerializeField]
        bool mLoop;
        [SerializeField]
        bool mPlayOnAwake = true;
        bool playing;
        double startedAt;

        public AudioClip clip
        {
            get { return mClip; }
            set { mClip = value; }
        }

        public float volume
        {
            get { return mVolume; }
            set { mVolume = Mathf.Clamp01(value); }
        }

        public bool loop
        {
            get { return mLoop; }
            set { mLoop = value; }
        }

        /// <summary>Playing until the clip's length has passed (for ever when looping); never while disabled.</summary>
        public bool isPlaying
        {
            get
            {
                if (!playing || mClip == null || !isActiveAndEnabled) return false;
                // Nothing is heard: playing is only timed against Time.timeAsDouble, while Unity
                // plays on the audio system's clock.
                return mLoop || Time.timeAsDouble - startedAt < mClip.length;
            }
        }

        public void Play()
        {
            // A disabled source is skipped silently; Unity also won't play it, but logs a warning.
            if (!isActiveAndEnabled) return;
            playing = true;
            startedAt = Time.timeAsDouble;
        }

        public void Stop()
        {
            playing = false;
        }

        void OnEnable()
        {
            if (mPlayOnAwake && mClip != null) Play();
        }

        void OnDisable()
        {
            playing = false;
        }
    }

    public class AudioListener : Behaviour
    {
    }
}
