/*
 * Holds per-asset rail data and lazily caches meshes per type and embankment flag, plus occupied
 * positions per rotation and type. SetType applies mesh, size, curves and prices from this data
 * and RailManager to a rail. GetJoints turns RailManager joint info into TrackJoint objects raised
 * by Height.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using QuateRel.Buildings;
using QuateRel.Lofting;

namespace QuateRel.Tracks.Rails {
public class RailSharedData : BuildingSharedData {
    private readonly LazyDictionary2<RailType, bool, Mesh> _meshes =
        new LazyDictionary2<RailType, bool, Mesh>();

    private readonly LazyDictionary2<BuildingRotation, RailType, Xz[]> _positions =
        new LazyDictionary2<BuildingRotation, RailType, Xz[]>();

    public RailSharedData() {
        _meshes.ValueFactory = (railType, withEmbankment) => {
            // A mesh found in Meshes is used for its type whatever the embankment flag; only types
            // missing there are lofted from their curve with the matching ingredient set.
            if (!Meshes.TryGetValue(railType, out var mesh)) {
                mesh = LazyManager<Lofter>.Current.Loft(
                    LazyManager<RailManager>.Current.GetLofterCurve(railType),
                    withEmbankment
                        ? WithEmbankmentLofterIngredients
                        : LofterIngredients);
            }

            return mesh;
        };
        _positions.ValueFactory = (rotation, railType) => {
            // Caps map to Straight or Diagonal before the size lookup and share their full piece's
            // position computation, which always uses the mesh without embankment.
            if (railType == RailType.StraightCap) {
                railType = RailType.Straight;
            }

            if (railType == RailType.DiagonalCap) {
                railType = RailType.Diagonal;
            }

            var size = LazyManager<RailManager>.Current.GetSize(railType);
            return BuildingHelper.CalcExplicitPositions(_meshes[railType, false], size)
                .Select(x => x.Rotate(rotation, (Xz) BuildingHelper.GetTranslation(size, rotation)))
                .ToArray();
        };
    }

    public double ElectrificationPrice { get; set; }
    public float Height { get; set; }
    public LofterIngredient[] LofterIngredients { get; set; }
    public Dictionary<RailType, Mesh> Meshes { get; set; }
    public Mesh PoleMesh { get; set; }
    public float WireHeight { get; set; }
    public LofterIngredient[] WithEmbankmentLofterIngredients { get; set; }

    public void GetJoints(Rail rail, List<TrackJoint> result) {
        var heightOffset = new Vector3(0, Height);
        foreach (var jointInfo in LazyManager<RailManager>.Current.GetJoints(rail.Type)) {
            // The joint index is result.Count, so appending to a non-empty list continues its
            // numbering instead of starting at 0.
            result.Add(new TrackJoint(
                rail,
                result.Count,
                jointInfo.LocalPosition + heightOffset,
                jointInfo.Direction,
                jointInfo.ConnectionIndex,
                jointInfo.Connectable));
        }
    }

    public Xz[] GetPositions(BuildingRotation rotation, RailType railType, bool withEmbankment) {
        return _positions[rotation, railType];
    }

    public void SetType(Rail rail, RailType railType, bool withEmbankment) {
        rail.SetMesh(_meshes[railType, withEmbankment]);
        rail.Type = railType;
        rail.WithEmbankment = withEmbankment;
        // Size is rotated by the rail's current Rotation, which must already be set before this
        // call.
        rail.Size = LazyManager<RailManager>.Current.GetSize(railType).RotateSize(rail.Rotation);
        rail.Curves = LazyManager<RailManager>.Current.GetPathCurves(railType);
        rail.CurveOffset = new Vector3(0, Height);
        // The electrification price scales with the length of the first curve only.
        rail.ElectrificationPrice = ElectrificationPrice * rail.Curves[0].Length;
        rail.PriceMultiplier = rail.GetMaxCurveLength();
        rail.Initialize();
    }
}
}
