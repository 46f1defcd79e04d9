/*
 * Imports a conveyor bridge. The primitive building import creates it, and the shared track bridge
 * import fills in heights, piers and research. The span and body meshes specific to conveyors are
 * added after that. The returned bridge is set to a straight body piece.
 */
using System.Linq;
using QuateRel.AssetLoading;
using QuateRel.Tracks.AssetLoading;

namespace QuateRel.Tracks.Conveyors.AssetLoading
{
	public class ConveyorBridgeAssetHandler : TrackBridgeAssetHandler
	{
		public override string Extension
		{
			get
			{
				return "conveyorbridge";
			}
		}

		protected internal override object Import(AssetInfo assetInfo)
		{
			ConveyorBridgeAssetSurrogate primitiveSurrogate;
			ConveyorBridge bridge;
			ConveyorBridgeSharedData sharedData;
			AssetHandlerHelper.ImportPrimitiveBuilding(assetInfo, out primitiveSurrogate, out bridge, out sharedData);
			this.ImportSharedData(primitiveSurrogate, sharedData);
			// A missing span mesh URI stores null explicitly, whereas null pier URIs leave their
			// meshes untouched.
			sharedData.SpanMesh = primitiveSurrogate.SpanMeshUri != null ? LazyManager<MeshVariantManager>.Current.Get(primitiveSurrogate.SpanMeshUri) : null;
			sharedData.SpanLength = primitiveSurrogate.SpanLength;
			sharedData.SpanHeight = primitiveSurrogate.SpanHeight;
			sharedData.BodyMeshes = primitiveSurrogate.BodyMeshes.ToDictionary(x => x.Key, x => LazyManager<MeshVariantManager>.Current.Get(x.Value));
			bridge.SetType(TrackBridgeType.Body, ConveyorType.Straight, 0);
			return bridge;
		}
	}
}
