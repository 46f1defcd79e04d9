using System.Collections.Generic;
using UnityEngine;
using QuateRel.Buildings;

namespace QuateRel.Generators
{
    /// <summary>
    /// The default terrain generator. Everything follows from the noises of WorldSettings: the
    /// height field (scaled by the mountains setting above sea level and the lakes setting below
    /// it), biomes picked from temperature and humidity, snow and cold by altitude, water up to
    /// the water height, and trees from each biome's plant list. Heights and biomes are cached per
    /// column until ClearCache.
    /// </summary>
    public class WorldGenerator : IWorldGenerator
    {
        private const int PlantsRandomChannel = 7;

        /// <summary>
        /// Ground colour where no biome is loaded (a pack without biomes).
        /// </summary>
        private static readonly Color MissingBiomeColor = Color.gray;

        private static readonly Color32 SnowColor = new Color32(240, 244, 248, 0);

        private readonly Dictionary<Xz, Biome> _biomes = new Dictionary<Xz, Biome>();
        private readonly Dictionary<Xz, int> _heights = new Dictionary<Xz, int>();
        private QuickRandom _plantsRandom;
        private Color32? _waterColor;

        private static WorldSettings Settings => WorldSettings.Current;

        public void ClearCache()
        {
            _biomes.Clear();
            _heights.Clear();
        }

        /// <summary>
        /// 0 in the lowlands, rising to 1 over ColdDepth cells below the local snow line; values up
        /// to ColdThreshold count as 0.
        /// </summary>
        public float ComputeColdness(Xyz xyz)
        {
            var snowLine = Settings.SnowHeight.GetFloat(xyz.X, xyz.Z);
            var coldness = Mathf.Clamp01((xyz.Y - (snowLine - Settings.ColdDepth)) / Mathf.Max(1, Settings.ColdDepth));
            return Mathf.InverseLerp(Settings.ColdThreshold, 1f, coldness);
        }

        /// <summary>
        /// 0 below SnowDepth cells under the local snow line, 1 at the snow line and above.
        /// </summary>
        public float ComputeSnowness(Xyz xyz)
        {
            var snowLine = Settings.SnowHeight.GetFloat(xyz.X, xyz.Z);
            return Mathf.Clamp01((xyz.Y - (snowLine - Settings.SnowDepth)) / Mathf.Max(1, Settings.SnowDepth));
        }

        /// <summary>
        /// Ground voxels take the body colour, darkening with depth, and turn to snow where the
        /// snowness reaches the threshold. Cells above the ground and up to the water height are
        /// water. Alpha is the most grass cover the voxel can carry (none on snow).
        /// </summary>
        public Voxel ComputeVoxel(Xyz xyz)
        {
            var xz = (Xz)xyz;
            var ground = GetGroundHeight(xz);
            if (xyz.Y > ground)
            {
                return new Voxel
                {
                    Color = GetWaterColor(),
                    IsLiquid = true,
                    Transparency = VoxelFace.All
                };
            }

            if (ComputeSnowness(xyz) >= Settings.SnowThreshold)
            {
                return new Voxel { Color = SnowColor };
            }

            Color body = GetBodyColor(xz);
            var depth = ground - xyz.Y;
            var color = (Color32)Color.Lerp(body, body * 0.6f, Mathf.Clamp01(depth / 8f));
            color.a = 255;
            return new Voxel { Color = color };
        }

        /// <summary>
        /// Places the biome's plants on the chunk's dry, free surface cells. Each cell draws from
        /// its own seeded random, so a chunk decorates the same way in every session.
        /// </summary>
        public void Decorate(Chunk chunk)
        {
            var world = Manager<WorldManager>.Current;
            var plantsMultiplier = Settings.PlantsMultiplier;
            if (plantsMultiplier <= 0f)
            {
                return;
            }

            for (var x = chunk.Min.X; x <= chunk.Max.X; x++)
            {
                for (var z = chunk.Min.Z; z <= chunk.Max.Z; z++)
                {
                    var xz = new Xz(x, z);
                    var surface = world.GetSurfaceVoxel(xz, out var surfacePosition);
                    if (surface.IsLiquid || ComputeSnowness(surfacePosition) >= Settings.SnowThreshold)
                    {
                        continue;
                    }

                    var plant = PickPlant(xz, plantsMultiplier);
                    if (plant == null)
                    {
                        continue;
                    }

                    var rotations = BuildingRotationHelper.Rotations;
                    var asset = LazyManager<BuildingManager>.Current.GetRotatedAsset<Building>(plant.AssetId, rotations[_plantsRandom.RangeInt(0, rotations.Length)]);
                    var position = surfacePosition + Xyz.Up;
                    if (!CanBuildHelper.CanBuildPlant(position, asset.Size, true))
                    {
                        continue;
                    }

                    var building = Object.Instantiate(asset);
                    building.transform.parent = world.PlantsParent;
                    building.Build(position, BuildStrategy.None);
                    // Generated vegetation stands fully grown, even in chunks first shown while
                    // the game runs; only planted trees grow.
                    if (building is Plant grown)
                    {
                        grown.transform.localScale = Vector3.one * grown.MaximumScale;
                    }
                }
            }
        }

        /// <summary>
        /// Biome from temperature and humidity sampled at a distorted position, so borders wander
        /// instead of following the noise contours.
        /// </summary>
        public Biome GetBiome(Xz xz)
        {
            if (_biomes.TryGetValue(xz, out var biome))
            {
                return biome;
            }

            var x = xz.X + Settings.BiomeDistortionX.GetFloat(xz.X, xz.Z);
            var z = xz.Z + Settings.BiomeDistortionZ.GetFloat(xz.X, xz.Z);
            biome = Manager<BiomeManager>.Current.GetBiome(Settings.Temperature.GetFloat(x, z), Settings.Humidity.GetFloat(x, z));
            _biomes[xz] = biome;
            return biome;
        }

        public Color32 GetBodyColor(Xz xz)
        {
            return Tint(GetBiome(xz)?.BodyColor ?? MissingBiomeColor, xz);
        }

        public Color32 GetCoverColor(Xz xz)
        {
            return Tint(GetBiome(xz)?.CoverColor ?? MissingBiomeColor, xz);
        }

        /// <summary>
        /// The surface height as generated: the ground, or the water surface where the ground lies
        /// below it.
        /// </summary>
        public int GetOriginalHeight(Xz xz)
        {
            return Mathf.Max(GetGroundHeight(xz), Settings.WaterHeight);
        }

        /// <summary>
        /// True when the column and its eight neighbours have the same ground height.
        /// </summary>
        public bool IsPlain(Xz xz)
        {
            var height = GetGroundHeight(xz);
            for (var dx = -1; dx <= 1; dx++)
            {
                for (var dz = -1; dz <= 1; dz++)
                {
                    if (GetGroundHeight(new Xz(xz.X + dx, xz.Z + dz)) != height)
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        public void OnGameSettingsInitialized()
        {
            ClearCache();
            _plantsRandom = new QuickRandom(Settings.Seed, PlantsRandomChannel);
        }

        /// <summary>
        /// Ground height before water: the height noise, scaled by the mountains setting above sea
        /// level and the lakes setting below it, plus the biome's bumpiness.
        /// </summary>
        private int GetGroundHeight(Xz xz)
        {
            if (_heights.TryGetValue(xz, out var height))
            {
                return height;
            }

            var noise = Settings.Heights.GetFloat(xz.X, xz.Z);
            noise *= noise >= Settings.WaterHeight ? Settings.MountainsMultiplier : Settings.LakesMultiplier;
            var bumpiness = GetBiome(xz)?.Bumpiness ?? 0f;
            if (bumpiness != 0f)
            {
                noise += (Mathf.PerlinNoise(xz.X / 7f + 0.5f, xz.Z / 7f + 0.5f) - 0.5f) * 2f * bumpiness;
            }

            height = Mathf.Clamp(Mathf.RoundToInt(noise), WorldManager.MinHeight, Mathf.Min(Settings.MaxHeight, WorldManager.MaxHeight));
            _heights[xz] = height;
            return height;
        }

        private Color32 GetWaterColor()
        {
            if (_waterColor == null)
            {
                _waterColor = (Color32)Manager<AssetLibrary>.Current.Get<Item>("base/water.item").Color;
            }

            return _waterColor.Value;
        }

        /// <summary>
        /// Picks at most one plant for the column; each entry's probability is scaled by the
        /// plants setting.
        /// </summary>
        private Building PickPlant(Xz xz, float plantsMultiplier)
        {
            var biome = GetBiome(xz);
            if (biome == null)
            {
                return null;
            }

            var plants = biome.Plants;
            if (plants.Count == 0)
            {
                return null;
            }

            _plantsRandom.SetSeed(xz);
            var roll = _plantsRandom.UnitFloat();
            var sum = 0f;
            for (var i = 0; i < plants.Count; i++)
            {
                sum += plants[i].Probability * plantsMultiplier;
                if (roll < sum)
                {
                    return plants[i].Plant;
                }
            }

            return null;
        }

        private Color32 Tint(Color color, Xz xz)
        {
            var tint = 1f + Settings.BodyTintNoise.GetFloat(xz.X, xz.Z);
            return (Color32)new Color(color.r * tint, color.g * tint, color.b * tint, 1f);
        }
    }
}
