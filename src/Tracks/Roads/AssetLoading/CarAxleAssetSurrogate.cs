/*
 * Data for a "caraxle" asset: the wheel mesh URI, which may be absent, and the wheel radius.
 */
namespace QuateRel.Tracks.Roads.AssetLoading
{
    public class CarAxleAssetSurrogate
    {
        public string WheelMeshUri { get; set; }

        public float WheelRadius { get; set; }
    }
}
