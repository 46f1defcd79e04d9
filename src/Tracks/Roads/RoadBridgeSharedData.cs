/*
 * Builds and caches meshes for road bridge pieces, and applies mesh, size, price and stored fields
 * to a bridge according to its type. Body meshes are lofted once per road type and pier meshes
 * once per road type and height, each created on first access through the lazy dictionaries. The
 * span mesh and span height are supplied from outside.
 */
using System;
using UnityEngine;
using QuateRel.Lofting;

namespace QuateRel.Tracks.Roads
{
    public class RoadBridgeSharedData : TrackBridgeSharedData
    {
        private const int Width = 3;
        private const int PierLength = 1;

        private readonly LazyDictionary<RoadType, Mesh> _bodyMeshes = new();
        private readonly LazyDictionary2<RoadType, int, Mesh> _pierMeshes = new();

        public RoadBridgeSharedData()
        {
            _bodyMeshes.ValueFactory = roadType =>
            {
                return LazyManager<Lofter>.Current.Loft(LazyManager<RoadManager>.Current.GetLofterCurve(roadType), LofterIngredients);
            };
            _pierMeshes.ValueFactory = (roadType, height) =>
            {
                var lofterCurve = LazyManager<RoadManager>.Current.GetLofterCurve(roadType);
                var roadSize = LazyManager<RoadManager>.Current.GetSize(roadType);

                // Finds the curve parameter at local point Z − 0.5 − Z/2 and takes the curve's y
                // there: a road of depth Z = 4 probes 1.5. The pier mesh height is then height + y
                // − PierOffset.
                var y = lofterCurve.EvaluateLocal(lofterCurve.InverseEvaluateLocal(roadSize.Z - 0.5f - roadSize.Z / 2f)).y;
                return GetPierMesh(height + y - PierOffset);
            };
        }

        public Mesh SpanMesh { get; set; }
        public int SpanHeight { get; set; }

        public void SetType(RoadBridge bridge, TrackBridgeType type, RoadType roadType, int height)
        {
            if (type == TrackBridgeType.Body)
            {
                bridge.SetMesh(_bodyMeshes[roadType]);
                bridge.Size = LazyManager<RoadManager>.Current.GetSize(roadType).RotateSize(bridge.Rotation);
                bridge.PriceMultiplier = GetBodyPriceMultiplier(LazyManager<RoadManager>.Current.GetLofterCurve(roadType).Length);
                bridge.Type = TrackBridgeType.Body;
                bridge.RoadType = roadType;
                bridge.Height = 0;
            }
            else if (type == TrackBridgeType.Span)
            {
                bridge.SetMesh(SpanMesh);
                // Spans carry no road type; their size is the fixed width 3, the span height and
                // the span length.
                bridge.Size = new Xyz(Width, SpanHeight, SpanLength).RotateSize(bridge.Rotation);
                bridge.PriceMultiplier = GetSpanPriceMultiplier(SpanLength);
                bridge.Type = TrackBridgeType.Span;
                bridge.RoadType = RoadType.Unknown;
                bridge.Height = 0;
            }
            else if (type == TrackBridgeType.Pier)
            {
                bridge.SetMesh(_pierMeshes[roadType, height]);
                // The footprint uses only width, height and the pier length of 1; the road type
                // affects only the mesh.
                bridge.Size = new Xyz(Width, height, PierLength).RotateSize(bridge.Rotation);
                bridge.PriceMultiplier = GetPierPriceMultiplier(height);
                bridge.Type = TrackBridgeType.Pier;
                bridge.RoadType = roadType;
                bridge.Height = height;
            }
        }
    }
}
