/*
 * Imports a "roadbridge". After the primitive-building import and the base track-bridge shared
 * data, it adds the span mesh, span length and span height, then sets the bridge to a body piece
 * over a straight road.
 */
using UnityEngine;
using QuateRel.AssetLoading;
using QuateRel.Tracks;
using QuateRel.Tracks.AssetLoading;
using QuateRel.Tracks.Roads;

namespace QuateRel.Tracks.Roads.AssetLoading
{
    public class RoadBridgeAssetHandler : TrackBridgeAssetHandler
    {
        public override string Extension => "roadbridge";

        protected internal override object Import(AssetInfo assetInfo)
        {
            AssetHandlerHelper.ImportPrimitiveBuilding(
                assetInfo,
                out RoadBridgeAssetSurrogate surrogate,
                out RoadBridge roadBridge,
                out RoadBridgeSharedData sharedData);

            ImportSharedData(surrogate, sharedData);
            // With no URI, SpanMesh stays null.
            sharedData.SpanMesh = surrogate.SpanMeshUri != null ? LazyManager<MeshVariantManager>.Current.Get(surrogate.SpanMeshUri) : null;
            sharedData.SpanLength = surrogate.SpanLength;
            sharedData.SpanHeight = surrogate.SpanHeight;

            roadBridge.SetType(TrackBridgeType.Body, RoadType.Straight, 0);

            return roadBridge;
        }
    }
}
