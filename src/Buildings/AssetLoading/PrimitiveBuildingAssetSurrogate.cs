namespace QuateRel.Buildings.AssetLoading
{
    /// <summary>
    /// JSON fields common to every building-like asset (buildings, tracks, stations, bridges):
    /// pricing, category, generation and visibility in the builder. Omitted prices stay null so
    /// AssetHandlerHelper.CreateBuildingSharedData can fall back to size-based defaults.
    /// </summary>
    public abstract class PrimitiveBuildingAssetSurrogate
    {
        #region Properties

        public string CategoryUri { get; set; }

        /// <summary>
        /// Parsed by Generation.Parse; null means no particular generation.
        /// </summary>
        public string Generation { get; set; }

        /// <summary>
        /// Hidden assets get a hidden build recipe and are not offered in the builder.
        /// </summary>
        public bool Hidden { get; set; }

        public double? Price { get; set; }

        public double? PriceMultiplier { get; set; }

        public double? RunningCosts { get; set; }

        public double? RunningCostsMultiplier { get; set; }

        #endregion
    }
}
