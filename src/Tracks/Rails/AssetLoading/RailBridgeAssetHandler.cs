/*
 * Imports a rail bridge in three steps: the primitive building import, then the shared track
 * bridge fields, then the rail-specific span mesh, length and height. The bridge is then set to a
 * straight body piece with default geometry.
 */
using QuateRel.AssetLoading;
using QuateRel.Tracks.AssetLoading;

namespace QuateRel.Tracks.Rails.AssetLoading
{
	public class RailBridgeAssetHandler : TrackBridgeAssetHandler
	{
		public override string Extension => "railbridge";

		protected internal override object Import(AssetInfo assetInfo)
		{
			RailBridgeAssetSurrogate surrogate;
			RailBridge railBridge;
			RailBridgeSharedData sharedData;
			AssetHandlerHelper.ImportPrimitiveBuilding<RailBridgeAssetSurrogate, RailBridge, RailBridgeSharedData>(assetInfo, out surrogate, out railBridge, out sharedData);
			ImportSharedData(surrogate, sharedData);
			// SpanMeshUri is optional; without it SpanMesh stays null and no mesh lookup is made.
			sharedData.SpanMesh = ((surrogate.SpanMeshUri != null) ? LazyManager<MeshVariantManager>.Current.Get(surrogate.SpanMeshUri) : null);
			sharedData.SpanLength = surrogate.SpanLength;
			sharedData.SpanHeight = surrogate.SpanHeight;
			railBridge.SetType(TrackBridgeType.Body, RailType.Straight, BridgeGeometryBase.Default);
			return railBridge;
		}
	}
}
