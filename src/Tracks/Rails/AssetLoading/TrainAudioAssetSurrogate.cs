/*
 * The data shape a "trainaudio" asset file is loaded into. Any property may be left null, and the
 * handler treats that as no such sound. Single sounds carry one clip URI and collections carry
 * several. Dynamic sounds add dictionaries keyed by power or velocity, which the handler turns
 * into volume and pitch curves.
 */
using System;
using System.Collections.Generic;

namespace QuateRel.Tracks.Rails.AssetLoading
{
    public class TrainAudioAssetSurrogate
    {
        public TrainAudioAssetSurrogate.Sound Brakes { get; set; }

        public TrainAudioAssetSurrogate.SoundCollection Clacks { get; set; }

        public TrainAudioAssetSurrogate.SoundCollection Horn { get; set; }

        public TrainAudioAssetSurrogate.DynamicSound[] Sounds { get; set; }

        public TrainAudioAssetSurrogate.Sound Squeal { get; set; }

        public class DynamicSound
        {
            /// <summary>
            /// Each dictionary pair becomes one key of an AnimationCurve, input value to output
            /// value.
            /// </summary>
            public Dictionary<float, float> PitchOverPower { get; set; }

            public Dictionary<float, float> PitchOverVelocity { get; set; }

            public string Uri { get; set; }

            public Dictionary<float, float> VolumeOverPower { get; set; }

            public Dictionary<float, float> VolumeOverVelocity { get; set; }
        }

        public class Sound
        {
            public string Uri { get; set; }
        }

        public class SoundCollection
        {
            public string[] Uri { get; set; }
        }
    }
}
