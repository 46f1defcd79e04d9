namespace QuateRel.Buildings.AssetLoading
{
    /// <summary>
    /// Plant asset. Scales default to 0.8–1.2 and the grow speed to 1 when omitted.
    /// </summary>
    public class PlantAssetSurrogate : BuildingAssetSurrogate
    {
        public float? GrowSpeed { get; set; }

        public float? MaxScale { get; set; }

        public float? MinScale { get; set; }
    }
}
