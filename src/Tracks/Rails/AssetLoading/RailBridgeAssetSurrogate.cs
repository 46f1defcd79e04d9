/*
 * Adds span mesh URI, length and height to the track bridge surrogate fields.
 */
using QuateRel.Tracks.AssetLoading;

namespace QuateRel.Tracks.Rails.AssetLoading
{
	public class RailBridgeAssetSurrogate : TrackBridgeAssetSurrogate
	{
		public int SpanHeight { get; set; }

		public int SpanLength { get; set; }

		public string SpanMeshUri { get; set; }
	}
}
