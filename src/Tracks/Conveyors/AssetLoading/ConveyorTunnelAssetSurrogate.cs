/*
 * Conveyor tunnels use the shared tunnel fields with nothing added.
 */
using QuateRel.Tracks.AssetLoading;

namespace QuateRel.Tracks.Conveyors.AssetLoading
{
	public class ConveyorTunnelAssetSurrogate : TrackTunnelAssetSurrogate
	{
	}
}
