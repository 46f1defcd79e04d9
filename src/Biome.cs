using System.Collections.Generic;
using JetBrains.Annotations;
using UnityEngine;
using QuateRel.Audio;

namespace QuateRel
{
    public class Biome
    {
        [CanBeNull]
        public AudioClip Ambient { get; set; }

        public int AssetId { get; set; }

        /// <summary>
        /// The color tint applied to trees and other plants growing in area of this biome.
        /// </summary>
        public Color BodyColor { get; set; }

        public float Bumpiness { get; set; }
        
        /// <summary>
        /// The color tint applied to the topmost to blocks (snow, grass, sand, etc...) of this biome.
        /// </summary>
        public Color CoverColor { get; set; }

        public DisplayString DisplayName { get; set; }

        public bool Hidden { get; set; }

        public float Humidity { get; set; }

        public string LiveryTag { get; set; }

        /// <summary>
        /// Built as a new immutable copy on every read, so later SetPlants calls do not change a
        /// list already returned.
        /// </summary>
        [CanBeNull]
        public ImmutableList<PlantProbability> Plants => _plants.ToImmutableList();

        public SoundProbabilityCollection Sounds { get; set; }

        public ImmutableUniqueList<string> Tags => _tags.ToImmutableUniqueList();

        public float Temperature { get; set; }

        public void SetPlants([NotNull] IList<PlantProbability> plants)
        {
            _plants.Clear();
            _plants.AddRange(plants);
        }

        public void SetTags([NotNull] IList<string> tags)
        {
            _tags.Clear();
            _tags.AddRange(tags);
        }

        [NotNull]
        private readonly List<PlantProbability> _plants = new List<PlantProbability>();

        /// <summary>
        /// A unique list, so a tag given twice to SetTags is only stored once.
        /// </summary>
        [NotNull]
        private readonly UniqueList<string> _tags = new UniqueList<string>();
    }
}
