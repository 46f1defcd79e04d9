/*
 * Fades audio sources in and out over time and converts between linear slider volume, perceived
 * loudness and decibels for mixer groups. The fades scale their duration by the distance left to
 * travel.
 */
using UnityEngine;
using UnityEngine.Audio;

namespace QuateRel
{
    public static class AudioHelper
    {
        public static Coroutine FadeIn(this AudioSource source, float duration)
        {
            if (!source.isPlaying)
            {
                source.Play();
            }

            var fromVolume = source.volume;
            var delta = 1f - fromVolume;

            // The duration shrinks with the remaining distance: from volume 0.5, a 2-second
            // fade-in takes 1 second, and at volume 1 it takes none.
            duration *= delta;

            return CoroutineRunner.Repeat(duration, t => { source.volume = fromVolume + (t * delta); }, null);
        }

        public static Coroutine FadeOut(this AudioSource source, float duration, bool stop = true)
        {
            var fromVolume = source.volume;
            // A source at half volume fades out in half the given time.
            duration *= fromVolume;

            return CoroutineRunner.Repeat(duration, t => { source.volume = fromVolume * (1f - t); },
                stop ? (System.Action) (() => { source.Stop(); }) : null);
        }

        public static void SetLinearVolume(this AudioMixer mixer, string groupName, float volume)
        {
            // The mixer parameter named groupName receives decibels. A slider value of 0.5 becomes
            // 0.5^log4(10) ≈ 0.316, which is −10 dB.
            mixer.SetFloat(groupName, LinearToDb(ToPerceivedLoudness(volume)));
        }

        public static float DbToLinear(float db) { return Mathf.Pow(10f, db / 20f); }
        
        public static float LinearToDb(float linearVolume)
        {
            // Zero cannot go through Log10, so it maps to −144 dB instead.
            return linearVolume == 0f ? -144f : 20f * Mathf.Log10(linearVolume);
        }

        public static float ToPerceivedLoudness(float linearVolume)
        {
            return Mathf.Pow(linearVolume, Mathf.Log(10f, 4f));
        }
    }

}
