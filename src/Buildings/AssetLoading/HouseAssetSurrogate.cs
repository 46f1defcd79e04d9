namespace QuateRel.Buildings.AssetLoading
{
    /// <summary>
    /// House asset; Capacity is the most residents it can hold.
    /// </summary>
    public class HouseAssetSurrogate : BuildingAssetSurrogate
    {
        public int Capacity { get; set; }
    }
}
