/*
 * Data read from a "trainbogie" file: an axle offset for the bogie, an optional mesh URI, and
 * axles that each have an offset and an optional axle asset URI.
 */
namespace QuateRel.Tracks.Rails.AssetLoading
{
    public class TrainBogieAssetSurrogate
    {
        public float AxleOffset { get; set; }

        public TrainBogieAssetSurrogate.TrainAxleInfo[] Axles { get; set; }

        public string MeshUri { get; set; }

        public class TrainAxleInfo
        {
            public float Offset { get; set; }

            public string Uri { get; set; }
        }
    }
}
