using UnityEngine;

namespace QuateRel.Audio
{
    /// <summary>
    /// One AudioSource owned by SoundManager and the Sound it is playing. A channel whose sound
    /// has finished is dirty; SoundManager resets it so the next sound starts from a clean source.
    /// </summary>
    public class AudioChannel
    {
        public AudioChannel(AudioSource source, string name)
        {
            Source = source;
            source.gameObject.name = name;
        }

        /// <summary>
        /// True when a sound was assigned and the source is no longer playing it.
        /// </summary>
        public bool IsDirty => Sound != null && !Source.isPlaying;

        public Sound Sound { get; private set; }

        public AudioSource Source { get; }

        /// <summary>
        /// Starts the sound on the channel. With a position the source is moved there and plays
        /// fully in 3D; without one it plays flat, as UI sounds do.
        /// </summary>
        public static void PlayOnChannel(AudioChannel channel, Sound sound, bool loop, Vector3? position)
        {
            var source = channel.Source;
            source.Stop();
            channel.Sound = sound;
            source.clip = sound.Clip;
            source.volume = sound.Volume;
            source.loop = loop;
            if (position.HasValue)
            {
                source.transform.position = position.Value;
                source.spatialBlend = 1f;
            }
            else
            {
                source.spatialBlend = 0f;
            }

            source.Play();
        }

        public void Reset()
        {
            Sound = null;
            Source.Stop();
            Source.clip = null;
            Source.loop = false;
            Source.volume = 1f;
            Source.spatialBlend = 0f;
        }
    }
}
