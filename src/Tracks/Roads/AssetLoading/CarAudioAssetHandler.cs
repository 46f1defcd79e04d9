/*
 * Builds a CarAudio component from a "caraudio" data file: an optional horn source with its list
 * of clips, and one looping source per dynamic sound. Each dynamic sound's volume and pitch maps,
 * over power and over velocity, become AnimationCurves. Every AudioSource comes from
 * AddAudioSource. That method routes it to the first mixer group matching "CarAudio", makes it
 * fully 3D with no doppler, gives it the custom rolloff from GetRolloffAnimationCurve, and returns
 * it disabled. Clips are looked up in the asset library by URI.
 */
using System.Linq;
using UnityEngine;
using QuateRel.AssetLoading;
using QuateRel.Tracks.Roads;

namespace QuateRel.Tracks.Roads.AssetLoading
{
    public class CarAudioAssetHandler : AssetHandler
    {
        public override string Extension => "caraudio";

        protected internal override object Import(AssetInfo assetInfo)
        {
            var surrogate = LoadData<CarAudioAssetSurrogate>(assetInfo);

            var carAudio = AssetHandlerHelper.CreateGameObject(assetInfo.Uri).AddComponent<CarAudio>();

            // The horn source gets no clip of its own. Its candidate clips go to HornSounds, one
            // for each URI in Horn.Uri.
            if (surrogate.Horn != null)
            {
                carAudio.Horn = AddAudioSource(
                    carAudio,
                    new AudioSourceSettings());
                // Replaces the 50 set in AddAudioSource, so the horn's rolloff curve is stretched
                // over twice the distance of the engine loops.
                carAudio.Horn.maxDistance = 100f;
                carAudio.HornSounds = surrogate.Horn.Uri.Select(x => Manager<AssetLibrary>.Current.Get<AudioClip>(x)).ToArray();
            }

            if (surrogate.Sounds != null)
            {
                // Sounds[i] pairs with surrogate.Sounds[i] by index.
                carAudio.Sounds = new CarAudio.DynamicAudioSourceInfo[surrogate.Sounds.Length];

                for (var i = 0; i < surrogate.Sounds.Length; i++)
                {
                    var dynamicSound = surrogate.Sounds[i];

                    var source = AddAudioSource(carAudio, new AudioSourceSettings
                    {
                        Loop = true,
                        ClipUri = dynamicSound.Uri
                    });
                    var sound2 = surrogate.Sounds[i];
                    carAudio.Sounds[i] = new CarAudio.DynamicAudioSourceInfo
                    {
                        Source = source,
                        VolumeOverPower = sound2.VolumeOverPower.ToAnimationCurve(useTime: false),
                        PitchOverPower = sound2.PitchOverPower.ToAnimationCurve(useTime: false),
                        VolumeOverVelocity = sound2.VolumeOverVelocity.ToAnimationCurve(useTime: false),
                        PitchOverVelocity = sound2.PitchOverVelocity.ToAnimationCurve(useTime: false)
                    };
                }
            }

            return carAudio;
        }

        private AudioSource AddAudioSource(CarAudio carAudio, AudioSourceSettings settings)
        {
            var audioSource = carAudio.gameObject.AddComponent<AudioSource>();
            // Takes the first group whose path matches "CarAudio". If the mixer has no such group,
            // indexing the empty result throws.
            audioSource.outputAudioMixerGroup = R.Audio.DefaultAudioMixer.FindMatchingGroups("CarAudio")[0];
            audioSource.loop = settings.Loop;
            audioSource.spatialBlend = 1f;
            audioSource.dopplerLevel = 0f;
            audioSource.spread = 0f;
            // With custom rolloff, the curve's time axis is distance as a fraction of maxDistance.
            // At maxDistance 50, a listener 10 m away reads time 0.2 and gets volume 0.3.
            audioSource.rolloffMode = AudioRolloffMode.Custom;
            audioSource.SetCustomCurve(AudioSourceCurveType.CustomRolloff, GetRolloffAnimationCurve());
            audioSource.maxDistance = 50f;

            if (settings.ClipUri != null)
            {
                audioSource.clip = Manager<AssetLibrary>.Current.Get<AudioClip>(settings.ClipUri);
                audioSource.playOnAwake = true;
                audioSource.volume = 0f;
                // Each loop starts at a random point, so several cars playing the same clip stay
                // out of step. For example, 0.4 of a 2 s clip starts at 0.8 s. Volume starts at 0.
                audioSource.time = Random.value * audioSource.clip.length;
            }

            // Sources leave here disabled, so nothing plays at import even when playOnAwake is
            // set.
            audioSource.enabled = false;
            return audioSource;
        }

        /// <summary>
        /// Volume falls from 0.7 at a tenth of maxDistance to silence at maxDistance. Before the
        /// first key, the curve holds 0.7.
        /// </summary>
        private AnimationCurve GetRolloffAnimationCurve()
        {
            var curve = new AnimationCurve();
            curve.AddKey(0.1f, 0.7f);
            curve.AddKey(0.2f, 0.3f);
            curve.AddKey(0.38f, 0.19f);
            curve.AddKey(0.65f, 0.04f);
            curve.AddKey(1f, 0f);
            return curve;
        }

        /// <summary>
        /// The defaults leave Loop false and ClipUri null, which is what the horn uses.
        /// </summary>
        private struct AudioSourceSettings
        {
            public bool Loop;
            public string ClipUri;
        }
    }
}
