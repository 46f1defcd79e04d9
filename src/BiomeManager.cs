/*
 * Picks the biome whose temperature and humidity lie closest to a queried point. The candidates
 * are the biomes the asset library holds that are not marked hidden.
 */
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using UnityEngine;

namespace QuateRel
{
    public class BiomeManager: Manager<BiomeManager>
    {
        [NotNull]
        public ImmutableList<Biome> Biomes => _biomes.ToImmutableList();

        [NotNull]
        public Biome GetBiome(float temperature, float humidity)
        {
            var needle = new Vector2(temperature, humidity);

            var resultDistance = float.MaxValue;
            Biome result = null;

            foreach (var biome in _biomes)
            {
                var biomeThing = new Vector2(biome.Temperature, biome.Humidity);
                // Squared distance ranks candidates the same way as true distance, without a
                // square root.
                var areaDist = (needle - biomeThing).sqrMagnitude;

                // Because the comparison is strict, the earlier biome wins a tie; a query at (0.4,
                // 0.4) against (0, 0) and (1, 1) gives 0.32 against 0.72, so the first biome is
                // chosen.
                if (areaDist < resultDistance)
                {
                    resultDistance = areaDist;
                    result = biome;
                }
            }

            return result;
        }

        /// <inheritdoc />
        protected override void OnInitialize()
        {
            base.OnInitialize();

            // The asset library must already be loaded, since the list is filled only once here.
            _biomes.AddRange(AssetLibrary.Current.GetAll<Biome>().Where(x => !x.Hidden));
        }
        
        private readonly List<Biome> _biomes = new List<Biome>();
    }
}
