/*
 * Imports a conveyor tunnel. The primitive building import creates it, and the shared tunnel
 * import resolves its meshes, depths and research. The tunnel is set to the default type before it
 * is returned.
 */
using QuateRel.AssetLoading;
using QuateRel.Tracks.AssetLoading;

namespace QuateRel.Tracks.Conveyors.AssetLoading
{
	public class ConveyorTunnelAssetHandler : TrackTunnelAssetHandler
	{
		public override string Extension
		{
			get
			{
				return "conveyortunnel";
			}
		}

		protected internal override object Import(AssetInfo assetInfo)
		{
			ConveyorTunnelAssetSurrogate primitiveSurrogate;
			ConveyorTunnel tunnel;
			ConveyorTunnelSharedData sharedData;
			AssetHandlerHelper.ImportPrimitiveBuilding(assetInfo, out primitiveSurrogate, out tunnel, out sharedData);
			this.ImportSharedData(primitiveSurrogate, sharedData);
			tunnel.SetType(TrackTunnelType.Default);
			return tunnel;
		}
	}
}
