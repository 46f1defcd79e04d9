/*
 * Property bag describing a biome as read from asset JSON: colors, climate values, tags, and plant
 * and sound lists.
 */
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace QuateRel.AssetLoading.Surrogates {
    public class BiomeAssetSurrogate {
        public string AmbientUri { get; set; }
        public Color32 BodyColor { get; set; }
        public float Bumpiness { get; set; }
        public Color32 CoverColor { get; set; }
        public bool Hidden { get; set; }
        public float Humidity { get; set; }
        public string LiveryTag { get; set; }
        public PlantInfo[] Plants { get; set; }
        public SoundInfo[] Sounds { get; set; }
        public string[] Tags { get; set; }
        public float Temperature { get; set; }

        /// <summary>
        /// Plant and sound entries share the same shape, an asset URI with a probability, but are
        /// separate types; the code puts no range on the probability.
        /// </summary>
        public class PlantInfo {
            public float Probability { get; set; }
            public string Uri { get; set; }
        }

        public class SoundInfo {
            public float Probability { get; set; }
            public string Uri { get; set; }
        }
    }
}
