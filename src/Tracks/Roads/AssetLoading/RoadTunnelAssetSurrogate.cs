/*
 * Road tunnel asset data, adding nothing to the track tunnel surrogate.
 */
using QuateRel.Tracks.AssetLoading;

namespace QuateRel.Tracks.Roads.AssetLoading {
	public class RoadTunnelAssetSurrogate : TrackTunnelAssetSurrogate {
	}
}
