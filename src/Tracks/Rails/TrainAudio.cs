/*
 * Drives a train unit's sounds each frame from the owning Train's state. Brake and squeal volumes
 * ease toward targets, the Sounds sources follow power and velocity curves, and clacks fire as
 * configured axle offsets are crossed within cycles of traveled distance. Start caches the Train
 * and sets _started, and OnUpdate does nothing before that. Each source goes through CheckSource,
 * which disables it when it has no clip, is silent or is out of listener range, and otherwise
 * starts it.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using QuateRel.Audio;
using QuateRel.UI;

namespace QuateRel.Tracks.Rails
{
    public class TrainAudio : MonoBehaviour
    {
        /// <summary>
        /// Axle offsets used for clack timing, consumed in order within each cycle.
        /// </summary>
        public float[] Axles;
        public AudioSource Brakes;
        public AudioSource Clacks;
        public AudioClip[] ClacksSounds;
        public AudioSource Horn;
        public AudioClip[] HornSounds;
        public DynamicAudioSourceInfo[] Sounds;
        public AudioSource Squeal;
        public TrainUnit TrainUnit;
        /// <summary>
        /// Null before the first clack update, so cycle 0 also resets _axleIndex.
        /// </summary>
        private int? _axleCycle;
        private int _axleIndex;

        private TrainAudioIndicator _indicator;
        /// <summary>
        /// Eases toward GetSmoothFactor, fading every sound when the train is wrecked or idle.
        /// </summary>
        private float _smoothFactor;
        private float _soundsSmoothFactor;
        private bool _started;
        private Train _train;

        public void OnDestroy()
        {
            if (_indicator != null) Manager<IndicatorManager>.Current.RemoveIndicator(_indicator);
        }

        public void PlayHorn(bool playFromSource)
        {
            if (Horn != null)
            {
                // Picks a random clip and either restarts the local Horn source or plays the clip
                // once through SoundManager at 85% of the horn volume setting.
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
                    Manager<SoundManager>.Current.PlayOnce(
                        new Sound {Clip = clip, Volume = 0.85f * Manager<Settings>.Current.HornVolume});
                }
            }
        }

        internal void OnPausedChanged(bool paused)
        {
            // Pausing disables the sources; re-enabling is left to later CheckSource calls.
            if (Sounds != null) foreach (var sound in Sounds) OnPausedChanged(paused, sound.Source);

            OnPausedChanged(paused, Brakes);
            OnPausedChanged(paused, Clacks);
            OnPausedChanged(paused, Squeal);
        }

        internal void OnUpdate()
        {
            if (!_started) return;
            // Fast-forward is no louder than normal speed, and a time scale of 0 mutes volumes.
            var timeScale = Mathf.Clamp01(Time.timeScale);
            _smoothFactor = Mathf.Lerp(_smoothFactor, GetSmoothFactor(), Time.smoothDeltaTime);
            if (Brakes != null)
            {
                // Brake volume targets the square of brake input and is muted below velocity 3;
                // for example, Brake01 0.5 targets 0.25.
                Brakes.volume = Mathf.Lerp(Brakes.volume,
                    Mathf.Pow(_train.Brake01, 2) * (_train.Velocity < 3 ? 0 : 1),
                    Time.smoothDeltaTime * 10) * _smoothFactor * timeScale;
                CheckSource(Brakes);
            }

            if (Squeal != null)
            {
                Squeal.volume =
                    Mathf.Lerp(Squeal.volume, TrainUnit.Squeal, 5 * Time.unscaledDeltaTime) * _smoothFactor * timeScale;
                CheckSource(Squeal);
            }

            if (Sounds != null)
            {
                _soundsSmoothFactor = Mathf.Lerp(_soundsSmoothFactor, GetSoundsSmoothFactor(), Time.smoothDeltaTime);
                foreach (var sound in Sounds)
                {
                    // An empty curve evaluates to 1, so an unset curve leaves volume or pitch
                    // unchanged. Pitch is not scaled by time.
                    sound.Source.volume = Evaluate(sound.VolumeOverPower, _train.Power01) *
                                          Evaluate(sound.VolumeOverVelocity, _train.Velocity01) *
                                          _soundsSmoothFactor * timeScale;
                    sound.Source.pitch = Evaluate(sound.PitchOverPower, _train.Power01) *
                                         Evaluate(sound.PitchOverVelocity, _train.Velocity01) *
                                         _soundsSmoothFactor;
                    CheckSource(sound.Source);
                }
            }

            if (Clacks != null)
            {
                var distanceTraveled = TrainUnit.Vehicle.WorldTraveledDistanceCounter.Lifetime;
                // A cycle spans twice the train length of lifetime traveled distance, and each new
                // cycle restarts at the first axle.
                var totalLength = _train.Length * 2;
                var cycle = (int) (distanceTraveled / totalLength);
                if (cycle != _axleCycle)
                {
                    _axleCycle = cycle;
                    _axleIndex = 0;
                }

                if (_axleIndex < Axles.Length)
                {
                    var axleOffset = Axles[_axleIndex];
                    var axle = -TrainUnit.Offset - TrainUnit.SharedData.Length / 2 + axleOffset;
                    // For a train of length 20, a cycle is 40 long. At distance 85 the train is 5
                    // into cycle 2, so an axle value of -3 clacks (5 - 3 > 0). At most one axle
                    // clacks per frame.
                    if (distanceTraveled % totalLength + axle > 0)
                    {
                        Clacks.volume = 0.35f * timeScale;
                        // Stopping first lets CheckSource start the new clip, because it skips
                        // sources that are already playing.
                        Clacks.Stop();
                        Clacks.clip = ClacksSounds.Random();
                        CheckSource(Clacks);
                        _axleIndex++;
                    }
                }
            }

            _indicator?.MarkContentDirty();
        }

        protected void Start()
        {
            _started = true;
            _train = (Train) TrainUnit.Vehicle;
            // The cast assumes the unit's vehicle is a Train.
            if (DebugSettings.TrainAudioDebug) _indicator = TrainAudioIndicator.For(this);
        }

        private static void OnPausedChanged(bool paused, AudioSource source)
        {
            if (source != null & paused) source.enabled = false;
        }

        private void CheckSource(AudioSource source)
        {
            if (source == null) return;
            if (source.clip == null)
            {
                source.enabled = false;
                return;
            }

            if (source.volume == 0)
            {
                source.enabled = false;
                return;
            }

            if (source.isPlaying) return;
            if (LazyManager<TimeManager>.Current.Paused) return;
            if (!source.gameObject.activeInHierarchy) return;

            // Compares squared distances to avoid a square root.
            var squaredDistance = (CameraController.Current.AudioListenerPosition - transform.position).sqrMagnitude;
            var maxDistance = source.maxDistance;
            if (squaredDistance > maxDistance * maxDistance)
            {
                source.enabled = false;
                return;
            }

            source.enabled = true;
            source.Play();
        }

        private float Evaluate(AnimationCurve curve, float time)
        {
            if (curve.length <= 0) return 1;
            return curve.Evaluate(time);
        }

        private float GetSmoothFactor()
        {
            // Returns 0 when wrecked, or when disabled with both power and velocity at or below
            // 0.1; otherwise 1.
            return _train.IsWrecked ||
                   !_train.IsEnabled && _train.Power01 <= 0.1f && _train.Velocity01 <= 0.1f
                ? 0
                : 1;
        }

        private float GetSoundsSmoothFactor()
        {
            // Electric units fall silent while the train has no electricity connection.
            if (TrainUnit.SharedData.Type == VehicleUnitType.Electric && !_train.ElectricityConnected) return 0;

            return _smoothFactor;
        }

        /// <summary>
        /// Curves that map Power01 and Velocity01 to multipliers for one source's volume and pitch.
        /// </summary>
        [Serializable]
        public struct DynamicAudioSourceInfo
        {
            public AnimationCurve PitchOverPower;
            public AnimationCurve PitchOverVelocity;
            public AudioSource Source;
            public AnimationCurve VolumeOverPower;
            public AnimationCurve VolumeOverVelocity;
        }
    }
}
