/*
 * Builds the shared meshes, sizes and prices that ConveyorBridge.SetType applies to individual
 * bridges. Body meshes come first from the BodyMeshes dictionary, and otherwise are lofted from
 * the conveyor type's curve. Pier meshes are built per conveyor type and height pair. Span pieces
 * all use the single SpanMesh. SetType picks one of three branches by bridge kind, and each branch
 * writes the same five bridge properties.
 */
namespace QuateRel.Tracks.Conveyors
{
    using System;
    using System.Collections.Generic;
    using UnityEngine;
    using QuateRel.Lofting;

    public class ConveyorBridgeSharedData : TrackBridgeSharedData
    {
        const int Width = 1;

        const int PierLength = 1;

        /// <summary>
        /// Looked up by conveyor type, with values supplied by the ValueFactory assigned in the
        /// constructor.
        /// </summary>
        readonly LazyDictionary<ConveyorType, Mesh> _bodyMeshes = new LazyDictionary<ConveyorType, Mesh>();

        /// <summary>
        /// Keyed by conveyor type and pier height together, so every height gets its own mesh for
        /// each type.
        /// </summary>
        readonly LazyDictionary2<ConveyorType, int, Mesh> _pierMeshes = new LazyDictionary2<ConveyorType, int, Mesh>();

        public ConveyorBridgeSharedData()
        {
            _bodyMeshes.ValueFactory = (conveyorType) =>
            {
                return BodyMeshes.TryGetValue(conveyorType, out var mesh)
                    ? mesh : LazyManager<Lofter>.Current.Loft(LazyManager<ConveyorManager>.Current.GetLofterCurve(conveyorType), LofterIngredients);
            };

            // Lifts the pier top to the conveyor's surface. maxPosition is size.Z / 2 - 0.5, so
            // size.Z = 3 gives 1. The curve is inverse-evaluated at that local position, and the y
            // of the point it maps back to is added to the requested height before PierOffset is
            // subtracted.
            _pierMeshes.ValueFactory = (conveyorType, height) =>
            {
                var curve = LazyManager<ConveyorManager>.Current.GetLofterCurve(conveyorType);
                var size = LazyManager<ConveyorManager>.Current.GetSize(conveyorType);
                var maxPosition = size.Z - 0.5f - size.Z / 2f;
                var position = curve.EvaluateLocal(curve.InverseEvaluateLocal(maxPosition)).y;

                return GetPierMesh(height + position - PierOffset);
            };
        }

        public Mesh SpanMesh { get; set; }

        public int SpanHeight { get; set; }

        public Dictionary<ConveyorType, Mesh> BodyMeshes { get; set; }

        /// <summary>
        /// The size is rotated by bridge.Rotation, so the rotation must already be set before this
        /// is called. A type other than Body, Span or Pier matches no branch and leaves the bridge
        /// unchanged.
        /// </summary>
        public void SetType(ConveyorBridge bridge, TrackBridgeType type, ConveyorType conveyorType, int height)
        {
            if (type == TrackBridgeType.Body)
            {
                bridge.SetMesh(_bodyMeshes[conveyorType]);
                bridge.Size = LazyManager<ConveyorManager>.Current.GetSize(conveyorType).RotateSize(bridge.Rotation);
                // The body price scales with the length of the conveyor's lofter curve.
                bridge.PriceMultiplier = GetBodyPriceMultiplier(LazyManager<ConveyorManager>.Current.GetLofterCurve(conveyorType).Length);
                bridge.Type = TrackBridgeType.Body;
                bridge.ConveyorType = conveyorType;
                bridge.Height = 0;
            }
            else if (type == TrackBridgeType.Span)
            {
                bridge.SetMesh(SpanMesh);
                // The span footprint comes from the shared SpanHeight and SpanLength, and its
                // price depends only on SpanLength.
                bridge.Size = new Xyz(Width, SpanHeight, SpanLength).RotateSize(bridge.Rotation);
                bridge.PriceMultiplier = GetSpanPriceMultiplier(SpanLength);
                bridge.Type = TrackBridgeType.Span;
                bridge.ConveyorType = ConveyorType.Unknown;
                bridge.Height = 0;
            }
            else if (type == TrackBridgeType.Pier)
            {
                bridge.SetMesh(_pierMeshes[conveyorType, height]);
                // The pier's vertical size and its price both follow the requested height. This is
                // the only branch that keeps a nonzero Height.
                bridge.Size = new Xyz(Width, height, PierLength).RotateSize(bridge.Rotation);
                bridge.PriceMultiplier = GetPierPriceMultiplier(height);
                bridge.Type = TrackBridgeType.Pier;
                bridge.ConveyorType = conveyorType;
                bridge.Height = height;
            }
        }
    }
}
