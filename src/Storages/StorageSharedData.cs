/*
 * Values fixed at import by CreateStorage and shared by storage copies. Capacity is 0 when no
 * limit was given.
 */
namespace QuateRel.Storages
{
    public class StorageSharedData
    {
        public int AssetId { get; set; }
        public int Capacity { get; set; }
        public bool IsHidden { get; set; }
        public Item Item { get; set; }
        public float LoadingTime { get; set; }
        public int TargetAssetId { get; set; }
        public float UnloadingTime { get; set; }
    }
}
