using QuateRel.AssetLoading.Surrogates;

namespace QuateRel.Buildings.AssetLoading
{
    /// <summary>
    /// Warehouse asset: a building with optional animation and a research requirement.
    /// </summary>
    public class WarehouseAssetSurrogate : BuildingAssetSurrogate
    {
        public string ResearchUri { get; set; }

        public SoundInfoSurrogate[] Sounds { get; set; }

        public SubmeshInfoSurrogate[] Submeshes { get; set; }
    }
}
