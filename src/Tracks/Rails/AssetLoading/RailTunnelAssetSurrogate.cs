/*
 * Rail tunnel surrogate; adds no fields to the track tunnel surrogate.
 */
using QuateRel.Tracks.AssetLoading;

namespace QuateRel.Tracks.Rails.AssetLoading
{
	public class RailTunnelAssetSurrogate : TrackTunnelAssetSurrogate
	{
	}
}
