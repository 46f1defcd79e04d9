/*
 * Holds the fixed shape data for each registered road type and serves it to the rest of the track
 * code. OnInitialize fills _info with one RoadInfo per type: size, curves, sidewalk offsets,
 * joints, crossing tables and U-turn paths. It also installs factories for two lazy caches, one
 * for rotated sidewalks keyed by rotation and type and one for a price multiplier per type. The
 * Get methods read these tables directly, so a type that was never registered makes them throw
 * KeyNotFoundException. GetAssetInternal builds configured Road instances, flagged IsAsset, for
 * the base TrackManager.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace QuateRel.Tracks.Roads
{
    public class RoadManager : TrackManager<RoadManager, Road, RoadType>
    {
        /// <summary>
        /// Per-type shape data, filled once in OnInitialize. The Get methods index it directly, so
        /// they throw KeyNotFoundException for a type that was not added there.
        /// </summary>
        private readonly Dictionary<RoadType, RoadInfo> _info = new Dictionary<RoadType, RoadInfo>();
        /// <summary>
        /// Cache of GetPriceMultiplier results, computed on first request by the factory installed
        /// in OnInitialize.
        /// </summary>
        private readonly LazyDictionary<RoadType, float> _priceMultipliers = new LazyDictionary<RoadType, float>();
        /// <summary>
        /// Cache of sidewalk offsets turned to a building rotation, keyed by rotation then type.
        /// Its values come from the factory in OnInitialize, which starts from the unrotated
        /// GetSidewalks(roadType).
        /// </summary>
        private readonly LazyDictionary2<BuildingRotation, RoadType, OffsetDirection[]> _sidewalks = new LazyDictionary2<BuildingRotation, RoadType, OffsetDirection[]>();

        /// <summary>
        /// Row i lists the path indices paired with path i. Only TJunction and XJunction define
        /// this table, so other types return null. Rows mirror each other: for example, TJunction
        /// row 0 contains 2 and row 2 contains 0.
        /// </summary>
        public int[][] GetIntersections(RoadType roadType)
            => _info[roadType].Intersections;

        public TrackJointInfo[] GetJoints(RoadType roadType)
            => _info[roadType].Joints;

        /// <summary>
        /// Null for TJunction, XJunction and Cap, which set no lofter curve.
        /// </summary>
        public Curve GetLofterCurve(RoadType roadType)
            => _info[roadType].LofterCurve;

        public Curve[] GetPathCurves(RoadType roadType)
            => _info[roadType].PathCurves;

        /// <summary>
        /// Cap always yields 1. Any other type yields the length of its longest path curve; for
        /// example, path curves of lengths 3.2 and 3.4 give 3.4.
        /// </summary>
        public float GetPriceMultiplier(RoadType roadType)
            => _priceMultipliers[roadType];

        /// <summary>
        /// Unrotated sidewalk offsets. The slope types and XJunction define none, so they get an
        /// empty array instead of null, which keeps the Select in the rotation factory working for
        /// them.
        /// </summary>
        public OffsetDirection[] GetSidewalks(RoadType roadType)
            => _info[roadType].Sidewalks ?? Array.Empty<OffsetDirection>();

        /// <summary>
        /// Offsets for a placed road: each unrotated entry is turned by the rotation around the
        /// translation for the road's size, and the result is cached per rotation and type pair.
        /// </summary>
        public OffsetDirection[] GetSidewalks(BuildingRotation rotation, RoadType roadType)
            => _sidewalks[rotation, roadType];

        public Xyz GetSize(RoadType roadType)
            => _info[roadType].Size;

        /// <summary>
        /// A type without a UTurns set, or an index not in the set, gives false, because "== true"
        /// turns the null from "?." into false. For XJunction, paths 12 to 15 are U-turns.
        /// </summary>
        public bool IsUTurn(RoadType roadType, int pathIndex)
            => _info[roadType].UTurns?.Contains(pathIndex) == true;

        /// <summary>
        /// Creates a fresh instance under Parent and sets its type and embankment. It then rotates
        /// it and places it at the origin, both with initializing set, and flags it IsAsset.
        /// </summary>
        protected override Road GetAssetInternal(int assetId, BuildingRotation rotation, RoadType trackType, bool withEmbankment)
        {
            Road asset = Manager<AssetLibrary>.Current.Instantiate<Road>(assetId, Parent);
            asset.SetType(trackType, withEmbankment);
            asset.Rotate(rotation, initializing: true);
            asset.Place(default(Xyz), initializing: true);
            asset.IsAsset = true;
            return asset;
        }

        protected override RoadType GetTrackType(Road track)
            => track.Type;

        protected override bool GetWithEmbankment(Road track)
            => track.WithEmbankment;

        /// <summary>
        /// Calls the base first, then installs the two cache factories and registers shape data for
        /// nine road types. Each type can be added only once, because Dictionary.Add throws on a
        /// duplicate key.
        /// </summary>
        protected override void OnInitialize()
        {
            base.OnInitialize();
            _sidewalks.ValueFactory = (rotation, roadType) =>
            {
                // Offset that keeps the rotated footprint aligned, derived from the unrotated size
                // (for example 3 by 3 by 1 for Straight) and the rotation.
                Xyz translation = BuildingHelper.GetTranslation(GetSize(roadType), rotation);
                return GetSidewalks(roadType).Select(x => x.Rotate(rotation, translation)).ToArray();
            };
            _priceMultipliers.ValueFactory = roadType =>
            {
                // Cap is pinned to 1 whatever the length of its single path curve.
                if (roadType == RoadType.Cap)
                {
                    return 1;
                }
                // Starts at zero, so a type with no path curves would yield 0. Each type
                // registered below has at least one.
                float max = 0;
                foreach (Curve curve in GetPathCurves(roadType))
                {
                    max = Mathf.Max(max, curve.Length);
                }
                return max;
            };
            // Straight is one cell deep, with two path curves and sidewalks on both outer cells.
            // It has four joints: two at the ends along z and two at the sides along x, and only
            // the end joints pass a third argument.
            _info.Add(RoadType.Straight, new RoadInfo
            {
                Size = new Xyz(3, 3, 1),
                LofterCurve = R.Curves.Roads.Straight,
                PathCurves = new[]
                {
                    R.Curves.Roads.Straight1,
                    R.Curves.Roads.Straight2
                },
                Sidewalks = new[]
                {
                    new OffsetDirection(new Xyz(0, 0, 0), new Xyz(-1, 0, 0)),
                    new OffsetDirection(new Xyz(2, 0, 0), new Xyz(1, 0, 0))
                },
                Joints = new[]
                {
                    new TrackJointInfo(new Vector3(0, 0, -0.5f), new Vector3(0, 0, -1), 0),
                    new TrackJointInfo(new Vector3(-1.5f, 0, 0), new Vector3(-1, 0, 0)),
                    new TrackJointInfo(new Vector3(0, 0, 0.5f), new Vector3(0, 0, 1), 2),
                    new TrackJointInfo(new Vector3(1.5f, 0, 0), new Vector3(1, 0, 0))
                }
            });
            // The slope variants have no sidewalks and only the two end joints, with the far joint
            // raised one unit in y. Depth grows from 2 cells for StraightSlope to 3 for In and Out
            // and 4 for InOut, and the end joints move outward to match.
            _info.Add(RoadType.StraightSlope, new RoadInfo
            {
                Size = new Xyz(3, 4, 2),
                LofterCurve = R.Curves.Roads.StraightSlope,
                PathCurves = new[]
                {
                    R.Curves.Roads.StraightSlope1,
                    R.Curves.Roads.StraightSlope2
                },
                Joints = new[]
                {
                    new TrackJointInfo(new Vector3(0, 0, -1), new Vector3(0, 0, -1), 0),
                    new TrackJointInfo(new Vector3(0, 1, 1), new Vector3(0, 0, 1), 2)
                }
            });
            _info.Add(RoadType.StraightSlopeIn, new RoadInfo
            {
                Size = new Xyz(3, 4, 3),
                LofterCurve = R.Curves.Roads.StraightSlopeIn,
                PathCurves = new[]
                {
                    R.Curves.Roads.StraightSlopeIn1,
                    R.Curves.Roads.StraightSlopeIn2
                },
                Joints = new[]
                {
                    new TrackJointInfo(new Vector3(0, 0, -1.5f), new Vector3(0, 0, -1), 0),
                    new TrackJointInfo(new Vector3(0, 1, 1.5f), new Vector3(0, 0, 1), 2)
                }
            });
            _info.Add(RoadType.StraightSlopeOut, new RoadInfo
            {
                Size = new Xyz(3, 4, 3),
                LofterCurve = R.Curves.Roads.StraightSlopeOut,
                PathCurves = new[]
                {
                    R.Curves.Roads.StraightSlopeOut1,
                    R.Curves.Roads.StraightSlopeOut2
                },
                Joints = new[]
                {
                    new TrackJointInfo(new Vector3(0, 0, -1.5f), new Vector3(0, 0, -1), 0),
                    new TrackJointInfo(new Vector3(0, 1, 1.5f), new Vector3(0, 0, 1), 2)
                }
            });
            _info.Add(RoadType.StraightSlopeInOut, new RoadInfo
            {
                Size = new Xyz(3, 4, 4),
                LofterCurve = R.Curves.Roads.StraightSlopeInOut,
                PathCurves = new[]
                {
                    R.Curves.Roads.StraightSlopeInOut1,
                    R.Curves.Roads.StraightSlopeInOut2
                },
                Joints = new[]
                {
                    new TrackJointInfo(new Vector3(0, 0, -2), new Vector3(0, 0, -1), 0),
                    new TrackJointInfo(new Vector3(0, 1, 2), new Vector3(0, 0, 1), 2)
                }
            });
            // For TurnRight, the sidewalk offsets run along the x = 0 edge and the z = 2 edge of
            // the 3 by 3 footprint.
            _info.Add(RoadType.TurnRight, new RoadInfo
            {
                Size = new Xyz(3, 3, 3),
                LofterCurve = R.Curves.Roads.TurnRight,
                PathCurves = new[]
                {
                    R.Curves.Roads.TurnRight1,
                    R.Curves.Roads.TurnRight2
                },
                Sidewalks = new[]
                {
                    new OffsetDirection(new Xyz(0, 0, 0), new Xyz(-1, 0, 0)),
                    new OffsetDirection(new Xyz(0, 0, 1), new Xyz(-1, 0, 0)),
                    new OffsetDirection(new Xyz(0, 0, 2), new Xyz(-1, 0, 0)),
                    new OffsetDirection(new Xyz(0, 0, 2), new Xyz(0, 0, 1)),
                    new OffsetDirection(new Xyz(1, 0, 2), new Xyz(0, 0, 1)),
                    new OffsetDirection(new Xyz(2, 0, 2), new Xyz(0, 0, 1))
                },
                Joints = new[]
                {
                    new TrackJointInfo(new Vector3(0, 0, -1.5f), new Vector3(0, 0, -1), 0),
                    new TrackJointInfo(new Vector3(-1.5f, 0, 0), new Vector3(-1, 0, 0)),
                    new TrackJointInfo(new Vector3(0, 0, 1.5f), new Vector3(0, 0, 1)),
                    new TrackJointInfo(new Vector3(1.5f, 0, 0), new Vector3(1, 0, 0), 2)
                }
            });
            // TJunction has nine path curves, and paths 6, 7 and 8 are U-turns. Intersections has
            // one row per path curve, in the same order.
            _info.Add(RoadType.TJunction, new RoadInfo
            {
                Size = new Xyz(3, 3, 3),
                PathCurves = new[]
                {
                    R.Curves.Roads.TJunction1,
                    R.Curves.Roads.TJunction2,
                    R.Curves.Roads.TJunction3,
                    R.Curves.Roads.TJunction4,
                    R.Curves.Roads.TJunction5,
                    R.Curves.Roads.TJunction6,
                    R.Curves.Roads.TJunction7,
                    R.Curves.Roads.TJunction8,
                    R.Curves.Roads.TJunction9
                },
                Intersections = new[]
                {
                    new[] { 2, 3, 7, 8 },
                    new[] { 2, 3, 4, 5, 7, 8 },
                    new[] { 0, 1, 3, 5, 6, 8 },
                    new[] { 0, 1, 2, 4, 6, 7 },
                    new[] { 1, 3, 6, 8 },
                    new[] { 1, 2, 6, 7 },
                    new[] { 2, 3, 4, 5 },
                    new[] { 0, 1, 3, 5 },
                    new[] { 0, 1, 2, 4 }
                },
                Sidewalks = new[]
                {
                    new OffsetDirection(new Xyz(0, 0, 0), new Xyz(0, 0, -1)),
                    new OffsetDirection(new Xyz(1, 0, 0), new Xyz(0, 0, -1)),
                    new OffsetDirection(new Xyz(2, 0, 0), new Xyz(0, 0, -1))
                },
                Joints = new[]
                {
                    new TrackJointInfo(new Vector3(0, 0, -1.5f), new Vector3(0, 0, -1)),
                    new TrackJointInfo(new Vector3(-1.5f, 0, 0), new Vector3(-1, 0, 0), 0),
                    new TrackJointInfo(new Vector3(0, 0, 1.5f), new Vector3(0, 0, 1), 6),
                    new TrackJointInfo(new Vector3(1.5f, 0, 0), new Vector3(1, 0, 0), 2)
                },
                UTurns = new HashSet<int> { 6, 7, 8 }
            });
            // XJunction has sixteen path curves and no sidewalks or lofter curve. The last four
            // paths are U-turns.
            _info.Add(RoadType.XJunction, new RoadInfo
            {
                Size = new Xyz(3, 3, 3),
                PathCurves = new[]
                {
                    R.Curves.Roads.XJunction1,
                    R.Curves.Roads.XJunction2,
                    R.Curves.Roads.XJunction3,
                    R.Curves.Roads.XJunction4,
                    R.Curves.Roads.XJunction5,
                    R.Curves.Roads.XJunction6,
                    R.Curves.Roads.XJunction7,
                    R.Curves.Roads.XJunction8,
                    R.Curves.Roads.XJunction9,
                    R.Curves.Roads.XJunction10,
                    R.Curves.Roads.XJunction11,
                    R.Curves.Roads.XJunction12,
                    R.Curves.Roads.XJunction13,
                    R.Curves.Roads.XJunction14,
                    R.Curves.Roads.XJunction15,
                    R.Curves.Roads.XJunction16
                },
                Intersections = new[]
                {
                    new[] { 2, 3, 4, 5, 6, 7, 9, 10, 12, 14 },
                    new[] { 2, 3, 4, 5, 6, 7, 8, 11, 12, 14 },
                    new[] { 0, 1, 4, 5, 6, 7, 10, 11, 13, 15 },
                    new[] { 0, 1, 4, 5, 6, 7, 8, 9, 13, 15 },
                    new[] { 0, 1, 2, 3, 5, 7, 8, 10, 14, 15 },
                    new[] { 0, 1, 2, 3, 4, 6, 9, 11, 12, 15 },
                    new[] { 0, 1, 2, 3, 5, 7, 8, 10, 12, 13 },
                    new[] { 0, 1, 2, 3, 4, 6, 9, 11, 13, 14 },
                    new[] { 1, 3, 4, 6, 12, 15 },
                    new[] { 0, 3, 5, 7, 12, 13 },
                    new[] { 0, 2, 4, 6, 13, 14 },
                    new[] { 1, 2, 5, 7, 14, 15 },
                    new[] { 0, 1, 5, 6, 8, 9 },
                    new[] { 2, 3, 6, 7, 9, 10 },
                    new[] { 0, 1, 4, 7, 10, 11 },
                    new[] { 2, 3, 4, 5, 8, 11 }
                },
                Joints = new[]
                {
                    new TrackJointInfo(new Vector3(0, 0, -1.5f), new Vector3(0, 0, -1), 0),
                    new TrackJointInfo(new Vector3(-1.5f, 0, 0), new Vector3(-1, 0, 0), 4),
                    new TrackJointInfo(new Vector3(0, 0, 1.5f), new Vector3(0, 0, 1), 2),
                    new TrackJointInfo(new Vector3(1.5f, 0, 0), new Vector3(1, 0, 0), 6)
                },
                UTurns = new HashSet<int> { 12, 13, 14, 15 }
            });
            // Cap has a single path curve and two joints. The second joint is built with a null
            // third argument and an extra true flag.
            _info.Add(RoadType.Cap, new RoadInfo
            {
                Size = new Xyz(3, 3, 1),
                PathCurves = new[]
                {
                    R.Curves.Roads.Cap1
                },
                Sidewalks = new[]
                {
                    new OffsetDirection(new Xyz(0, 0, 0), new Xyz(-1, 0, 0)),
                    new OffsetDirection(new Xyz(2, 0, 0), new Xyz(1, 0, 0))
                },
                Joints = new[]
                {
                    new TrackJointInfo(new Vector3(0, 0, -0.5f), new Vector3(0, 0, -1), 0),
                    new TrackJointInfo(new Vector3(0, 0, 0.5f), new Vector3(0, 0, 1), null, true)
                }
            });
        }

        /// <summary>
        /// Plain holder for one type's shape data. Fields left unset stay null; the Get methods
        /// pass them through, except Sidewalks and UTurns, which they treat as empty.
        /// </summary>
        private class RoadInfo
        {
            /// <summary>
            /// Indexed by path index, parallel to PathCurves.
            /// </summary>
            public int[][] Intersections;
            public TrackJointInfo[] Joints;
            public Curve LofterCurve;
            public Curve[] PathCurves;
            public OffsetDirection[] Sidewalks;
            public Xyz Size;
            /// <summary>
            /// Path indices of U-turn curves, read only through IsUTurn.
            /// </summary>
            public HashSet<int> UTurns;
        }
    }
}
