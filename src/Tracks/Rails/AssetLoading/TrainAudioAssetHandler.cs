/*
 * Imports a "trainaudio" asset by loading its surrogate and building a TrainAudio component on a
 * new game object, with one AudioSource per sound the surrogate defines. Brakes, squeal and each
 * dynamic sound get a looping source with its own clip. Clacks and horn get a source with no clip,
 * plus an array of clips fetched from the asset library. Every source is made by AddAudioSource,
 * which routes it to the "TrainAudio" mixer group, makes it fully 3D with a custom rolloff, and
 * leaves it disabled. A sound the surrogate leaves null gets no source, and its TrainAudio field
 * stays unset.
 */
using System;
using System.Linq;
using UnityEngine;
using QuateRel.AssetLoading;
using QuateRel.AssetLoading.Handlers;
using QuateRel.Tracks.Rails.AssetLoading;

namespace QuateRel.Tracks.Rails.AssetLoading
{
    public class TrainAudioAssetHandler : AssetHandler
    {
        public override string Extension
        {
            get
            {
                return "trainaudio";
            }
        }

        protected internal override object Import(AssetInfo assetInfo)
        {
            TrainAudioAssetSurrogate trainAudioAssetSurrogate = AssetHandler.LoadData<TrainAudioAssetSurrogate>(assetInfo, null, null);
            TrainAudio trainAudio = AssetHandlerHelper.CreateGameObject(assetInfo.Uri).AddComponent<TrainAudio>();
            if (trainAudioAssetSurrogate.Brakes != null)
            {
                TrainAudioAssetHandler.AudioSourceSettings brakes = default(TrainAudioAssetHandler.AudioSourceSettings);
                brakes.Loop = true;
                brakes.ClipUri = trainAudioAssetSurrogate.Brakes.Uri;
                trainAudio.Brakes = this.AddAudioSource(trainAudio, brakes);
            }

            if (trainAudioAssetSurrogate.Squeal != null)
            {
                TrainAudioAssetHandler.AudioSourceSettings squeal = default(TrainAudioAssetHandler.AudioSourceSettings);
                squeal.Loop = true;
                squeal.ClipUri = trainAudioAssetSurrogate.Squeal.Uri;
                trainAudio.Squeal = this.AddAudioSource(trainAudio, squeal);
            }

            if (trainAudioAssetSurrogate.Clacks != null)
            {
                // No clip is set on this source because the clack clips are kept in ClacksSounds.
                trainAudio.Clacks = this.AddAudioSource(trainAudio, default(TrainAudioAssetHandler.AudioSourceSettings));
                trainAudio.ClacksSounds = (from x in trainAudioAssetSurrogate.Clacks.Uri
                                           select Manager<AssetLibrary>.Current.Get<AudioClip>(x)).ToArray<AudioClip>();
            }

            if (trainAudioAssetSurrogate.Horn != null)
            {
                trainAudio.Horn = this.AddAudioSource(trainAudio, default(TrainAudioAssetHandler.AudioSourceSettings));
                // Replaces the 50 set by AddAudioSource, so the horn carries three times as far as
                // the other train sounds.
                trainAudio.Horn.maxDistance = 150f;
                trainAudio.HornSounds = (from x in trainAudioAssetSurrogate.Horn.Uri
                                         select Manager<AssetLibrary>.Current.Get<AudioClip>(x)).ToArray<AudioClip>();
            }

            if (trainAudioAssetSurrogate.Sounds != null)
            {
                // Entries line up index for index with the surrogate's Sounds array.
                trainAudio.Sounds = new TrainAudio.DynamicAudioSourceInfo[trainAudioAssetSurrogate.Sounds.Length];
                for (int i = 0; i < trainAudioAssetSurrogate.Sounds.Length; i++)
                {
                    TrainAudioAssetSurrogate.DynamicSound dynamicSound = trainAudioAssetSurrogate.Sounds[i];
                    TrainAudioAssetHandler.AudioSourceSettings settings = default(TrainAudioAssetHandler.AudioSourceSettings);
                    settings.Loop = true;
                    settings.ClipUri = dynamicSound.Uri;
                    AudioSource source = this.AddAudioSource(trainAudio, settings);
                    TrainAudioAssetSurrogate.DynamicSound curveSound = trainAudioAssetSurrogate.Sounds[i];
                    // Each dynamic sound keeps its source and four curves built from the
                    // surrogate's dictionaries, mapping power and velocity to volume and pitch.
                    trainAudio.Sounds[i] = new TrainAudio.DynamicAudioSourceInfo
                    {
                        Source = source,
                        VolumeOverPower = Helper.ToAnimationCurve(curveSound.VolumeOverPower, false),
                        PitchOverPower = Helper.ToAnimationCurve(curveSound.PitchOverPower, false),
                        VolumeOverVelocity = Helper.ToAnimationCurve(curveSound.VolumeOverVelocity, false),
                        PitchOverVelocity = Helper.ToAnimationCurve(curveSound.PitchOverVelocity, false)
                    };
                }
            }
            return trainAudio;
        }

        /// <summary>
        /// Adds a source to the TrainAudio's own game object and configures it; the settings decide
        /// looping and whether a clip is loaded.
        /// </summary>
        private AudioSource AddAudioSource(TrainAudio trainAudio, TrainAudioAssetHandler.AudioSourceSettings settings)
        {
            AudioSource audioSource = trainAudio.gameObject.AddComponent<AudioSource>();
            
            // Uses the first group whose path matches "TrainAudio"; if the default mixer has no
            // such group, indexing the empty result throws.
            audioSource.outputAudioMixerGroup = R.Audio.DefaultAudioMixer.FindMatchingGroups("TrainAudio")[0];

            audioSource.loop = settings.Loop;
            // A spatial blend of 1 makes the source fully positional, and zero doppler and spread
            // keep pitch and stereo width unchanged by movement.
            audioSource.spatialBlend = 1f;
            audioSource.dopplerLevel = 0f;
            audioSource.spread = 0f;
            audioSource.rolloffMode = AudioRolloffMode.Custom;
            audioSource.SetCustomCurve(AudioSourceCurveType.CustomRolloff, this.GetRolloffAnimationCurve());
            // The custom rolloff curve is read against distances normalised to maxDistance, so
            // with 50 the key at 0.1 falls at 5 units; for the horn's 150 it falls at 15.
            audioSource.maxDistance = 50f;
            if (settings.ClipUri != null)
            {
                audioSource.clip = Manager<AssetLibrary>.Current.Get<AudioClip>(settings.ClipUri);
                audioSource.playOnAwake = true;
                // The source starts silent at a random point in its clip; for example, a 4-second
                // clip starts anywhere from 0 to 4 seconds in.
                audioSource.volume = 0f;
                audioSource.time = UnityEngine.Random.value * audioSource.clip.length;
            }
            // Returned disabled; because playOnAwake is set, a source that has a clip starts
            // playing once it is enabled.
            audioSource.enabled = false;
            return audioSource;
        }

        /// <summary>
        /// Volume falls from 0.7 at a tenth of maxDistance to 0 at maxDistance, and it holds 0.7
        /// for anything closer than the first key.
        /// </summary>
        private AnimationCurve GetRolloffAnimationCurve()
        {
            AnimationCurve animationCurve = new AnimationCurve();
            animationCurve.AddKey(0.1f, 0.7f);
            animationCurve.AddKey(0.2f, 0.3f);
            animationCurve.AddKey(0.38f, 0.19f);
            animationCurve.AddKey(0.65f, 0.04f);
            animationCurve.AddKey(1f, 0f);
            return animationCurve;
        }

        /// <summary>
        /// The default value has Loop false and ClipUri null, which is what the clacks and horn
        /// sources use.
        /// </summary>
        private struct AudioSourceSettings
        {
            public bool Loop;

            public string ClipUri;
        }
    }
}
