/*
 * Imports a road tunnel asset. The shared primitive building import fills the building and its
 * data, the tunnel base handler fills the shared data, and the building is then set to the default
 * tunnel type.
 */
using QuateRel.AssetLoading;
using QuateRel.Buildings.AssetLoading;
using QuateRel.Tracks.AssetLoading;
using QuateRel.Tracks.Rails;
using QuateRel.Tracks.Roads.AssetLoading;

namespace QuateRel.Tracks.Roads.AssetLoading {
	public class RoadTunnelAssetHandler : TrackTunnelAssetHandler {
		public override string Extension {
			get {
				return "roadtunnel";
			}
		}

		protected internal override object Import(AssetInfo assetInfo) {
			RoadTunnelAssetSurrogate surrogate;
			RoadTunnel building;
			RoadTunnelSharedData data;
			AssetHandlerHelper.ImportPrimitiveBuilding(assetInfo, out surrogate, out building, out data);
			ImportSharedData(surrogate, data);
			building.SetType(TrackTunnelType.Default);
			return building;
		}
	}
}
