namespace QuateRel.Buildings.AssetLoading
{
    /// <summary>
    /// Headquarters asset: a building with an optional list of levels. Omitted values fall back
    /// to defaults in HeadquartersAssetHandler.
    /// </summary>
    public class HeadquartersAssetSurrogate : BuildingAssetSurrogate
    {
        public class LevelInfo
        {
            public double? CompanyValue { get; set; }

            public float? DemandPriceMultiplier { get; set; }

            public string Livery { get; set; }
        }

        public LevelInfo[] Levels { get; set; }
    }
}
