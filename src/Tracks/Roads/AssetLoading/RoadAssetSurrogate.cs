/*
 * Data for a "road" asset: lofting ingredients with an extra embankment set, a height, authored
 * meshes by road type and a research URI. Types not listed in Meshes are lofted by RoadSharedData.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using QuateRel.Buildings.AssetLoading;
using QuateRel.Lofting.AssetLoading;
using QuateRel.Tracks.Roads;

namespace QuateRel.Tracks.Roads.AssetLoading
{
    public class RoadAssetSurrogate : PrimitiveBuildingAssetSurrogate
    {
        public LofterIngredientSurrogate[] EmbankmentLofterIngredients { get; set; }

        public float Height { get; set; }

        public LofterIngredientSurrogate[] LofterIngredients { get; set; }

        public Dictionary<RoadType, string> Meshes { get; set; }

        public string ResearchUri { get; set; }
    }
}
