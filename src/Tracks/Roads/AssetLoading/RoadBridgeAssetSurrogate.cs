/*
 * Span data for a road bridge: integer span length and height, and an optional span mesh URI.
 */
using UnityEngine;
using QuateRel.Tracks.AssetLoading;
using QuateRel.Tracks.Roads;

namespace QuateRel.Tracks.Roads.AssetLoading
{
    public class RoadBridgeAssetSurrogate : TrackBridgeAssetSurrogate
    {
        public int SpanHeight { get; set; }

        public int SpanLength { get; set; }

        public string SpanMeshUri { get; set; }
    }
}
