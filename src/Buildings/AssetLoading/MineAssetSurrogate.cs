using QuateRel.AssetLoading.Surrogates;

namespace QuateRel.Buildings.AssetLoading
{
    /// <summary>
    /// Mine asset. Duration is the seconds per mined item; RequiresDeposit defaults to true and
    /// Spacing to 0 (no minimum distance) when omitted.
    /// </summary>
    public class MineAssetSurrogate : BuildingAssetSurrogate
    {
        public float? Duration { get; set; }

        public bool? RequiresDeposit { get; set; }

        public string ResearchUri { get; set; }

        public SoundInfoSurrogate[] Sounds { get; set; }

        public int? Spacing { get; set; }

        public SubmeshInfoSurrogate[] Submeshes { get; set; }
    }
}
