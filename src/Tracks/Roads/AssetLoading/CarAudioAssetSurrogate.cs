/*
 * Plain data read by LoadData for a "caraudio" asset. It holds a horn with a list of clip URIs,
 * and dynamic sounds whose float-to-float dictionaries CarAudioAssetHandler turns into volume and
 * pitch curves over power and velocity.
 */
using System.Collections.Generic;

namespace QuateRel.Tracks.Roads.AssetLoading
{
    public class CarAudioAssetSurrogate
    {
        public SoundCollection Horn { get; set; }
        public DynamicSound[] Sounds { get; set; }

        public class DynamicSound
        {
            public Dictionary<float, float> PitchOverPower { get; set; }
            public Dictionary<float, float> PitchOverVelocity { get; set; }
            public string Uri { get; set; }
            public Dictionary<float, float> VolumeOverPower { get; set; }
            public Dictionary<float, float> VolumeOverVelocity { get; set; }
        }

        public class SoundCollection
        {
            public string[] Uri { get; set; }
        }
    }
}
