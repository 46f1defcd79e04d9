/*
 * Imports a rail tunnel through the primitive building import and the shared track tunnel fields,
 * then sets the tunnel to its default type before returning it.
 */
using QuateRel.AssetLoading;
using QuateRel.Tracks.AssetLoading;

namespace QuateRel.Tracks.Rails.AssetLoading
{
	public class RailTunnelAssetHandler : TrackTunnelAssetHandler
	{
		public override string Extension => "railtunnel";

		protected internal override object Import(AssetInfo assetInfo)
		{
			RailTunnelAssetSurrogate surrogate;
			RailTunnel railTunnel;
			RailTunnelSharedData sharedData;
			AssetHandlerHelper.ImportPrimitiveBuilding<RailTunnelAssetSurrogate, RailTunnel, RailTunnelSharedData>(assetInfo, out surrogate, out railTunnel, out sharedData);
			ImportSharedData(surrogate, sharedData);
			railTunnel.SetType(TrackTunnelType.Default);
			return railTunnel;
		}
	}
}
