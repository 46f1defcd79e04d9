using System.Collections;
using UnityEngine;

namespace QuateRel.Audio
{
    /// <summary>
    /// Wraps an AudioSource with a volume and a fade level. The source plays at Volume times the
    /// fade level; fades move the level towards 0 or 1 at a given speed per second of real time,
    /// so they also run while the game is paused.
    /// </summary>
    [RequireComponent(typeof(AudioSource))]
    public class AudioSourceController : MonoBehaviour
    {
        private float _fade = 1f;
        private float _fadeSpeed;
        private float _fadeTarget = 1f;
        private AudioSource _source;
        private float _volume = 1f;

        /// <summary>
        /// Where a fade starts: from silence (Start) or from the present fade level (Current).
        /// </summary>
        public enum FadeOrigin
        {
            Start,
            Current
        }

        public bool IsFading => _fade != _fadeTarget;

        public bool IsPlaying => Source.isPlaying;

        public float Volume
        {
            get => _volume;
            set
            {
                _volume = value;
                InvalidateVolume();
            }
        }

        private AudioSource Source => _source != null ? _source : (_source = GetComponent<AudioSource>());

        /// <summary>
        /// Fades up to full level, starting the source if it is not playing.
        /// </summary>
        public void FadeIn(float speed, FadeOrigin origin = FadeOrigin.Current)
        {
            if (origin == FadeOrigin.Start)
            {
                _fade = 0f;
            }

            _fadeTarget = 1f;
            _fadeSpeed = speed;
            InvalidateVolume();
            if (!Source.isPlaying && Source.clip != null)
            {
                Source.Play();
            }
        }

        /// <summary>
        /// Fades down to silence; the source keeps playing until stopped.
        /// </summary>
        public void FadeOut(float speed, FadeOrigin origin = FadeOrigin.Current)
        {
            if (origin == FadeOrigin.Start)
            {
                _fade = 1f;
            }

            _fadeTarget = 0f;
            _fadeSpeed = speed;
            InvalidateVolume();
        }

        public void Play(AudioClip clip)
        {
            Source.Stop();
            Source.clip = clip;
            Source.time = 0f;
            Source.Play();
        }

        /// <summary>
        /// Sets the clip without starting it; normalizedTime picks the start point (0..1 of the
        /// clip length).
        /// </summary>
        public void SetClip(AudioClip clip, float normalizedTime)
        {
            Source.Stop();
            Source.clip = clip;
            if (clip != null)
            {
                Source.time = Mathf.Clamp01(normalizedTime) * clip.length * 0.999f;
            }
        }

        public void Stop()
        {
            Source.Stop();
        }

        public IEnumerator WaitForFadingEnd()
        {
            while (IsFading)
            {
                yield return null;
            }
        }

        protected void Update()
        {
            if (!IsFading)
            {
                return;
            }

            // A non-positive speed finishes the fade at once.
            _fade = _fadeSpeed > 0f ? Mathf.MoveTowards(_fade, _fadeTarget, _fadeSpeed * Time.unscaledDeltaTime) : _fadeTarget;
            InvalidateVolume();
        }

        private void InvalidateVolume()
        {
            Source.volume = _volume * _fade;
        }
    }
}
