/*
 * Holds the meshes that rail bridges share and applies one of three bridge configurations to a
 * bridge. Body meshes are lofted lazily once per rail type. Pier meshes are built lazily once per
 * (rail type, height). The span mesh is a single assigned mesh. SetType sets the mesh, rotated
 * grid size, price multiplier, type, rail type and height for Body, Span or Pier, and leaves the
 * bridge unchanged for any other type.
 */
using UnityEngine;
using QuateRel.Lofting;

namespace QuateRel.Tracks.Rails
{
	public class RailBridgeSharedData : TrackBridgeSharedData
	{
		private const int Width = 2;
		private const int PierLength = 1;
		private readonly LazyDictionary<RailType, Mesh> _bodyMeshes = new LazyDictionary<RailType, Mesh>();
		private readonly LazyDictionary2<RailType, int, Mesh> _pierMeshes = new LazyDictionary2<RailType, int, Mesh>();

		public Mesh SpanMesh { get; set; }

		public int SpanHeight { get; set; }

		public RailBridgeSharedData()
		{
			this._bodyMeshes.ValueFactory = delegate(RailType railType)
			{
				return LazyManager<Lofter>.Current.Loft(LazyManager<RailManager>.Current.GetLofterCurve(railType), this.LofterIngredients);
			};
			this._pierMeshes.ValueFactory = delegate(RailType railType, int height)
			{
				Curve lofterCurve = LazyManager<RailManager>.Current.GetLofterCurve(railType);
				Xyz size = LazyManager<RailManager>.Current.GetSize(railType);
				// Samples the rail's lofter curve at local coordinate Z/2 - 0.5 (for Z = 3 that is
				// 1.0) and uses that point's height. The pier mesh therefore reaches the track
				// level on top of the integer height.
				float num = lofterCurve.EvaluateLocal(lofterCurve.InverseEvaluateLocal((float)size.Z - 0.5f - (float)size.Z / 2f)).y;
				return GetPierMesh(height + num - PierOffset);
			};
		}

		public void SetType(RailBridge bridge, TrackBridgeType type, RailType railType, int height)
		{
			if (type == TrackBridgeType.Body)
			{
				bridge.SetMesh(this._bodyMeshes[railType]);
				bridge.Size = LazyManager<RailManager>.Current.GetSize(railType).RotateSize(bridge.Rotation);
				bridge.PriceMultiplier = GetBodyPriceMultiplier(LazyManager<RailManager>.Current.GetLofterCurve(railType).Length);
				bridge.Type = TrackBridgeType.Body;
				bridge.RailType = railType;
				// Bodies and spans always report height 0; only piers keep the height argument.
				bridge.Height = 0;
				return;
			}
			if (type == TrackBridgeType.Span)
			{
				bridge.SetMesh(this.SpanMesh);
				bridge.Size = new Xyz(2, this.SpanHeight, SpanLength).RotateSize(bridge.Rotation);
				bridge.PriceMultiplier = GetSpanPriceMultiplier(SpanLength);
				bridge.Type = TrackBridgeType.Span;
				// A span is not tied to a rail shape, so it records RailType.Unknown.
				bridge.RailType = RailType.Unknown;
				bridge.Height = 0;
				return;
			}
			if (type == TrackBridgeType.Pier)
			{
				bridge.SetMesh(this._pierMeshes[railType, height]);
				bridge.Size = new Xyz(2, height, 1).RotateSize(bridge.Rotation);
				bridge.PriceMultiplier = GetPierPriceMultiplier(height);
				bridge.Type = TrackBridgeType.Pier;
				bridge.RailType = railType;
				bridge.Height = height;
			}
		}
	}
}
