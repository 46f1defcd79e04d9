using System.Collections;
using UnityEngine;
using QuateRel.Audio;
using QuateRel.Cities;

namespace QuateRel
{
    /// <summary>
    /// Drives ambient audio from the listener position: wind, water and biome or town loops fade
    /// with height above ground.
    /// </summary>
    public class AmbientPlayer : MonoBehaviour
    {
        public AudioSourceController Ambient1;
        public AudioSourceController Ambient2;
        [Range(1F, 60F)] public int AmbientCheckPeriod;
        public int AmbientSoundsCooldownMax;
        public int AmbientSoundsCooldownMin;
        [Tooltip("Volume scale per second.")] public float CrossFadeSpeed;
        public AudioSourceController Effects;
        public AnimationCurve SoundsVolumeOverCameraHeight;
        public AudioSourceController Water;
        public int WaterCheckPeriod;
        public AnimationCurve WaterVolumeOverCameraHeight;
        public AudioSourceController Wind;
        public AnimationCurve WindVolumeOverCameraHeight;

        private Biome _biome;
        private City _city;

        public static AmbientPlayer Current { get; private set; }

        protected void Awake()
        {
            Current = this;

            StartCoroutine(StartPlayingAmbientSounds());
            Manager<Settings>.Current.AmbientVolume.Subscribe(value => { InvalidateVolume(); }, true);
        }

        protected void Update()
        {
            // Pausing with a time scale of 0 silences everything; speed-ups above 1 do not raise
            // volume.
            var pressure = Mathf.Clamp01(Time.timeScale);
            var position = CameraController.Current.AudioListenerPosition;
            var height = Manager<WorldManager>.Current.GetHeight(position.ToXz());
            // Altitude is measured above the terrain under the listener, not above sea level.
            var altitude = position.y - height;

            // Wind smooths by a fixed 5% per frame, so its fade speed depends on frame rate,
            // unlike the other sources.
            Wind.Volume = Mathf.Lerp(Wind.Volume, WindVolumeOverCameraHeight.Evaluate(altitude), 0.05f) * pressure;

            // At 60 fps this is 0.1, so each source covers about a tenth of the gap to its target
            // per frame.
            var volumeFraction = 6 * Time.unscaledDeltaTime;
            var soundsVolume = SoundsVolumeOverCameraHeight.Evaluate(altitude) * pressure;

            Effects.Volume = Mathf.Lerp(Effects.Volume, soundsVolume, volumeFraction);
            Ambient1.Volume = Mathf.Lerp(Ambient1.Volume, soundsVolume, volumeFraction);
            Ambient2.Volume = Mathf.Lerp(Ambient2.Volume, soundsVolume, volumeFraction);
            Water.Volume = Mathf.Lerp(Water.Volume, WaterVolumeOverCameraHeight.Evaluate(altitude) * pressure, volumeFraction);

            if (TimeHelper.OncePerUnscaledTime(AmbientCheckPeriod))
            {
                UpdateBiomeAmbient();
            }

            if (TimeHelper.OncePerUnscaledTime(WaterCheckPeriod))
            {
                CheckForWaterNearby();
            }
        }

        private void CheckForWaterNearby()
        {
            Xz xz = new Xz(CameraController.Current.AudioListenerPosition);
            // Samples a 5 by 5 grid spaced 10 units apart, covering 40 units square around the
            // listener.
            for (int x = -2; x <= 2; x++)
            {
                for (int z = -2; z <= 2; z++) 
                {
                    Xz point = xz + new Xz(x, z) * new Xz(10);
                    if (Manager<WorldManager>.Current.GetChunk(point).Water.HasValue)
                    {
                        Water.FadeIn(0.3f, AudioSourceController.FadeOrigin.Current);
                        return;
                    }
                }
            }

            Water.FadeOut(0.3f, AudioSourceController.FadeOrigin.Current);
        }

        private float GetRandomAmbientSoundsCooldown()
        {
            // The integer Range excludes its maximum, hence the plus one to make it inclusive.
            return Random.Range(AmbientSoundsCooldownMin, AmbientSoundsCooldownMax + 1);
        }

        private void InvalidateVolume()
        {
            AudioHelper.SetLinearVolume(R.Audio.DefaultAudioMixer, "AmbientVolume", Manager<Settings>.Current.AmbientVolume);
        }

        /// <summary>
        /// Ambient2 fades in the new clip at a random start point while Ambient1 fades out;
        /// swapping afterwards keeps Ambient1 as the playing source.
        /// </summary>
        private IEnumerator StartAmbientCrossFade(AudioClip ambientClip)
        {
            if (ambientClip != null)
            {
                // A random start offset keeps repeated loops from always starting at the same
                // spot.
                Ambient2.SetClip(ambientClip,  Random.value);
                Ambient2.FadeIn(CrossFadeSpeed, AudioSourceController.FadeOrigin.Start);
            }

            Ambient1.FadeOut(CrossFadeSpeed);
            yield return Ambient1.WaitForFadingEnd();
            Ambient1.Stop();
            SwapAmbientSources();
        }

        private IEnumerator StartPlayingAmbientSounds()
        {
            var wait = new PostponableWaitForSecondsRealtime(GetRandomAmbientSoundsCooldown());
            while (true)
            {
                yield return wait;

                var cooldown = GetRandomAmbientSoundsCooldown();
                if (_biome != null)
                {
                    var soundClip = _biome.Sounds.GetRandomItem();
                    if (soundClip != null)
                    {
                        Effects.Play(soundClip);
                        // The clip length is added so the next one-shot waits for this one to
                        // finish.
                        cooldown += soundClip.length;
                    }
                }

                wait.Postpone(cooldown);
            }
        }

        private void SwapAmbientSources()
        {
            var temp = Ambient2;
            Ambient2 = Ambient1;
            Ambient1 = temp;
        }

        private void UpdateBiomeAmbient()
        {
            // A change is ignored during a cross-fade; the next check picks it up.
            if (Ambient1.IsFading || Ambient2.IsFading)
            {
                return;
            }

            var xz = new Xz(CameraController.Current.AudioListenerPosition);
            var city = Marker<City>.Current.Get(xz);

            // Inside a town the biome is cleared, so leaving town counts as a biome change and
            // restores the biome loop.
            var biome = city == null ? Manager<WorldManager>.Current.GetBiome(xz) : null;
            var biomeChanged = biome != _biome;
            var cityChanged = city != _city;
            if (!Ambient1.IsPlaying || cityChanged || biomeChanged)
            {
                if (city != null)
                {
                    StartCoroutine(StartAmbientCrossFade(R.Audio.Raw.SmallTown));
                }
                else if (_biome == null || biome.Ambient != _biome.Ambient)
                {
                    StartCoroutine(StartAmbientCrossFade(biome.Ambient));
                }
            }
            
            _biome = biome;
            _city = city;
        }
    }
}
