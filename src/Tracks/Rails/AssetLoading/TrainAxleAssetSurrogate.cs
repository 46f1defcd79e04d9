/*
 * Data read from a "trainaxle" file: the axle's mesh URI and wheel radius.
 */
namespace QuateRel.Tracks.Rails.AssetLoading
{
    public class TrainAxleAssetSurrogate
    {
        public string MeshUri { get; set; }

        public float WheelRadius { get; set; }
    }
}
