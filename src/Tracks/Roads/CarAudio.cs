/*
 * Drives a car unit's continuous sounds and its horn. Start caches the unit's vehicle, and
 * OnUpdate returns early until Start has run. OnUpdate sets each dynamic source's volume and pitch
 * from curves over the vehicle's power and velocity. It also applies a smoothed on/off factor and,
 * for volume only, the clamped time scale. CheckSource then decides whether each source should be
 * enabled and playing. Pausing disables every dynamic source, and a later CheckSource call
 * re-enables them once the game is unpaused.
 */
using System;
using UnityEngine;
using QuateRel.Audio;

namespace QuateRel.Tracks.Roads
{
    public class CarAudio : MonoBehaviour
    {
        #region Public fields

        public CarUnit CarUnit;
        public AudioSource Horn;
        public AudioClip[] HornSounds;
        public DynamicAudioSourceInfo[] Sounds;

        #endregion

        #region Public methods

        /// <summary>
        /// With playFromSource the horn source is restarted with a randomly picked clip. Otherwise
        /// a one-shot sound is played through the sound manager at 0.85 times the horn volume
        /// setting, with no position given.
        /// </summary>
        public void PlayHorn(bool playFromSource)
        {
            if (Horn != null)
            {
                var clip = HornSounds.Random();
                if (playFromSource)
                {
                    Horn.Stop();
                    Horn.clip = clip;
                    CheckSource(Horn);
                    Horn.Play();
                }
                else
                {
                    SoundManager.Current.PlayOnce(
                        new Sound { Clip = clip, Volume = 0.85f * Settings.Current.HornVolume },
                        position: null);
                }
            }
        }

        #endregion

        #region Internal methods

        internal void OnPausedChanged(bool paused)
        {
            // Only pausing is handled here. Sources are turned back on by CheckSource during
            // OnUpdate.
            if (Sounds != null && paused)
            {
                foreach (var dynamicAudioSourceInfo in Sounds)
                {
                    dynamicAudioSourceInfo.Source.enabled = false;
                }
            }
        }

        internal void OnUpdate()
        {
            if (!_started)
            {
                return;
            }

            // Clamping keeps fast-forward from raising volume above normal. A time scale of 0
            // mutes the sources.
            var timeScale01 = Mathf.Clamp01(Time.timeScale);
            // Sound is wanted unless the vehicle is wrecked, and only while it is enabled or power
            // or velocity is above 10%.
            var needSound = !_vehicle.IsWrecked && (_vehicle.IsEnabled
                                                    || _vehicle.Power01 > 0.1f
                                                    || _vehicle.Velocity01 > 0.1f);
            // Each frame the factor moves a smoothDeltaTime fraction of the way toward its target.
            // At 60 fps that is about 1/60 of the remaining gap per frame, so sounds fade in and
            // out over roughly a second.
            _smoothFactor = Mathf.Lerp(_smoothFactor, needSound ? 1 : 0, Time.smoothDeltaTime);

            if (Sounds != null)
            {
                foreach (var dynamicAudioSourceInfo in Sounds)
                {
                    dynamicAudioSourceInfo.Source.volume = Evaluate(
                                                               dynamicAudioSourceInfo.VolumeOverPower,
                                                               _vehicle.Power01)
                                                           * Evaluate(
                                                               dynamicAudioSourceInfo.VolumeOverVelocity,
                                                               _vehicle.Velocity01)
                                                           * _smoothFactor
                                                           * timeScale01;
                    // Pitch is also scaled by the fade factor, so it falls as the sound fades out.
                    dynamicAudioSourceInfo.Source.pitch = Evaluate(
                                                              dynamicAudioSourceInfo.PitchOverPower,
                                                              _vehicle.Power01)
                                                          * Evaluate(
                                                              dynamicAudioSourceInfo.PitchOverVelocity,
                                                              _vehicle.Velocity01)
                                                          * _smoothFactor;

                    CheckSource(dynamicAudioSourceInfo.Source);
                }
            }
        }

        #endregion

        #region Overridden methods

        protected void Start()
        {
            _started = true;
            _vehicle = CarUnit.Vehicle;
        }

        #endregion

        #region Non-Public methods

        /// <summary>
        /// The order of checks matters. A missing clip, zero volume or an out-of-range listener
        /// disables the source. A source that is already playing is left as is, even when far away.
        /// Pausing or an inactive object leaves the source untouched.
        /// </summary>
        private void CheckSource(AudioSource source)
        {
            if (source == null)
            {
                return;
            }

            if (source.clip == null)
            {
                source.enabled = false;
                return;
            }

            if (source.volume == 0f)
            {
                source.enabled = false;
                return;
            }

            if (source.isPlaying)
            {
                return;
            }

            if (TimeManager.Current.Paused)
            {
                return;
            }

            if (!source.gameObject.activeInHierarchy)
            {
                return;
            }

            // Comparing squared distances avoids a square root.
            var distanceSqr = (CameraController.Current.AudioListenerPosition - transform.position).sqrMagnitude;
            var maxDistance = source.maxDistance;
            if (distanceSqr > maxDistance * maxDistance)
            {
                source.enabled = false;
                return;
            }

            source.enabled = true;
            source.Play();
        }

        /// <summary>
        /// An empty curve counts as a neutral factor of 1.
        /// </summary>
        private float Evaluate(AnimationCurve curve, float time)
        {
            return curve.length > 0 ? curve.Evaluate(time) : 1f;
        }

        #endregion

        #region Private fields

        /// <summary>
        /// Fade factor in the 0 to 1 range, shared by all dynamic sources of this unit.
        /// </summary>
        private float _smoothFactor;
        private bool _started;
        private Vehicle _vehicle;

        #endregion

        #region Structs

        /// <summary>
        /// One looping source with separate curves for volume and pitch over power and over
        /// velocity. Each pair of curve values is multiplied together.
        /// </summary>
        [Serializable]
        public struct DynamicAudioSourceInfo
        {
            #region Public fields

            public AnimationCurve PitchOverPower;
            public AnimationCurve PitchOverVelocity;
            public AudioSource Source;

            public AnimationCurve VolumeOverPower;
            public AnimationCurve VolumeOverVelocity;

            #endregion
        }

        #endregion
    }
}
