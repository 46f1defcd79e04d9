/*
 * Road-specific build tool that turns a cursor drag into a chain of virtual road pieces and
 * chooses road assets, joints, bridges, piers and tunnels for them. Resolve lays out straight runs
 * and turn pieces, GetTrackJoint and Take map each pathfinder node type to a concrete road type,
 * and Rebuild hands the result to RoadRebuilder. OnRebuilt then post-processes the build and
 * remove lists so that straight or cap pieces sitting on a junction or turn center are dropped,
 * both from the new pieces and from roads already in the world. The four scratch collections are
 * instance fields reused on every call and emptied in finally blocks.
 */
using System.Collections.Generic;
using UnityEngine;
using QuateRel.Buildings;
using QuateRel.Tools.TrackBuilder;
using QuateRel.Tracks;
using QuateRel.Tracks.Roads;

// ReSharper disable once CheckNamespace
namespace QuateRel.Tools.TrackBuilder
{
    public class RoadBuilderTool : TrackBuilderTool<Road, RoadBridge, RoadTunnel, Direction4>
    {
        /// <summary>
        /// Scratch collections reused by OnRebuilt to avoid allocating per call; each is cleared in
        /// a finally block, so they are empty between calls unless a call is still in progress.
        /// </summary>
        private readonly List<Road> _tempTracksToBuild = new List<Road>();
        private readonly HashSet<Road> _tempTracksToBuildBlackList = new HashSet<Road>();
        private readonly HashSet<Road> _tempTracksToRemoveHashSet = new HashSet<Road>();
        private readonly HashSet<Road> _tempVisitedRoads = new HashSet<Road>();

        public RoadBuilderTool(Road asset) : base(asset)
        {
        }

        /// <summary>
        /// Rewrites both lists in place: tracksToBuild keeps only pieces not blacklisted, and
        /// tracksToRemove gains existing world roads that overlap a new junction or turn.
        /// Blacklisted new pieces are discarded with Remove(true) instead of being returned.
        /// </summary>
        protected override void OnRebuilt(List<Road> tracksToBuild, List<Road> tracksToRemove)
        {
            try
            {
                _tempTracksToBuild.AddRange(tracksToBuild);
                // The caller's list is emptied here and refilled with the surviving pieces in the
                // final loop.
                tracksToBuild.Clear();

                // Seeded with the existing removals so that world roads already queued are not
                // appended to tracksToRemove a second time.
                foreach (Road track in tracksToRemove)
                {
                    _tempTracksToRemoveHashSet.Add(track);
                }

                foreach (Road track in _tempTracksToBuild)
                {
                    // Only T-junctions, right turns and X-junctions act as overlap centers; every
                    // other piece is skipped.
                    if (track.Type != RoadType.TJunction && 
                        track.Type != RoadType.TurnRight &&
                        track.Type != RoadType.XJunction)
                    {
                        continue;
                    }
                    var center =  GetCenter(track);
                    // The center track itself is never blacklisted here, because IsOverlapped only
                    // matches Straight and Cap pieces.
                    foreach (Road road2 in _tempTracksToBuild)
                    {
                        if (IsOverlapped(center, road2))
                        {
                            _tempTracksToBuildBlackList.Add(road2);
                        }
                    }

                    try
                    {
                        // Scans every XZ cell the center track occupies at its own height, looking
                        // for roads already built there.
                        using var occupied = track.TakeXzPositions();
                        foreach (var position in occupied)
                        {
                            var xyz = new Xyz(position.X, track.Position.Y, position.Z);
                            using var buildings = Manager<WorldManager>.Current.TakeBuildings(xyz);
                            foreach (Building building in buildings)
                            {
                                if (!(building is Road road))
                                {
                                    continue;
                                }
                                // A road covering several scanned cells is checked only once per
                                // center track.
                                if (!_tempVisitedRoads.Add(road))
                                {
                                    continue;
                                }
                                if (!IsOverlapped(center, road))
                                {
                                    continue;
                                }
                                // HashSet.Add returns false for a road already queued, so
                                // tracksToRemove gets no duplicates.
                                if (_tempTracksToRemoveHashSet.Add(road))
                                {
                                    tracksToRemove.Add(road);
                                }
                            }
                        }
                    }
                    finally
                    {
                        // The visited set is cleared per center track, so a road seen for one
                        // junction is still checked against the next.
                        _tempVisitedRoads.Clear();
                    }
                }

                foreach (Road track in _tempTracksToBuild)
                {
                    if (!_tempTracksToBuildBlackList.Contains(track))
                    {
                        tracksToBuild.Add(track);
                        continue;
                    }
                    track.Remove(true);
                }
            }
            finally
            {
                _tempTracksToRemoveHashSet.Clear();
                _tempTracksToBuild.Clear();
                _tempTracksToBuildBlackList.Clear();
            }
        }

        /// <summary>
        /// True only for Straight or Cap roads whose footprint center is at the same height and
        /// within an XZ Manhattan distance below 2 of the given center. Example: delta (1, 0, 0)
        /// gives 1 and overlaps; delta (1, 0, 1) gives 2 and does not.
        /// </summary>
        private bool IsOverlapped(Xyz center, Road road2)
        {
            if (road2.Type == RoadType.Straight || road2.Type == RoadType.Cap)
            {
                var delta = center - GetCenter(road2);
                if (delta.Y == 0 && Mathf.Abs(delta.X) + Mathf.Abs(delta.Z) < 2)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Footprint center at base height: half the size is added on X and Z only. Example:
        /// position (4, 2, 6) with size (2, 1, 2) gives (5, 2, 7).
        /// </summary>
        private Xyz GetCenter(Road road)
        {
            return road.Position + road.Size.WithY(0) / 2;
        }

        protected override bool IsTunnelBody(Road track)
        {
            return track.Type == RoadType.Straight;
        }

        /// <summary>
        /// The tunnel piece's shape comes only from the requested TrackTunnelType, not from the
        /// road's type.
        /// </summary>
        protected override RoadTunnel CreateTunnel(Road track, TrackTunnelType type)
        {
            var asset = GameObject.Instantiate(TunnelAsset);
            asset.SetType(type);
            return asset;
        }

        /// <summary>
        /// No pier is placed at height 1 under a slope-in piece.
        /// </summary>
        protected override bool SkipBridgePier(Road track, int height)
        {
            var roadType = track.Type;
            return height == 1 && roadType == RoadType.StraightSlopeIn;
        }

        /// <summary>
        /// Any of the four straight slope types raises its pier by one extra unit; all other road
        /// types add nothing.
        /// </summary>
        protected override int GetPierExtraHeight(Road track)
        {
            var roadType = track.Type;
            if (roadType == RoadType.StraightSlope || roadType == RoadType.StraightSlopeIn || roadType == RoadType.StraightSlopeOut || roadType == RoadType.StraightSlopeInOut)
            {
                return 1;
            }
            return 0;
        }

        protected override bool IsBridgeSpan(Road track)
        {
            return track.Type == RoadType.Straight;
        }

        /// <summary>
        /// Sloped road types always count as bridges, whatever the base rule decides.
        /// </summary>
        protected override bool IsBridge(Road trackToBuild)
        {
            return RequiresEmbankment(trackToBuild.Type) || base.IsBridge(trackToBuild);
        }

        protected override RoadBridge CreateBridgeBody(Road track)
        {
            var asset = GameObject.Instantiate(BridgeAsset);
            asset.SetType(TrackBridgeType.Body, track.Type);
            return asset;
        }

        /// <summary>
        /// Spans are always built with the Straight bridge shape, regardless of the road they sit
        /// under.
        /// </summary>
        protected override RoadBridge CreateBridgeSpan(Road track)
        {
            var asset = GameObject.Instantiate(BridgeAsset);
            asset.SetType(TrackBridgeType.Span, RoadType.Straight);
            return asset;
        }

        protected override RoadBridge CreateBridgePier(Road track, int height)
        {
            var asset = GameObject.Instantiate(BridgeAsset);
            asset.SetType(TrackBridgeType.Pier, track.Type, height);
            return asset;
        }

        /// <summary>
        /// The helper check on TracksToRemove runs first; if it fails, the base validation is
        /// short-circuited and never runs.
        /// </summary>
        protected override bool Validate(double price, Vector3 hintPosition)
        {
            return TrackBuilderToolHelper.Validate(price, hintPosition, TracksToRemove) && base.Validate(price, hintPosition);
        }

        /// <summary>
        /// Equal asset, position, type and embankment flag are required. An X-junction then matches
        /// at any rotation, a straight road matches when both rotations agree after Simplify, and
        /// every other type needs an exact rotation match.
        /// </summary>
        protected override bool AlreadyBuilt(Road trackToBuild, Road track)
        {
            if (trackToBuild.AssetId == track.AssetId && trackToBuild.Position == track.Position && trackToBuild.Type == track.Type && trackToBuild.WithEmbankment == track.WithEmbankment)
            {
                if (trackToBuild.Type == RoadType.XJunction)
                {
                    return true;
                }
                if (trackToBuild.Type == RoadType.Straight)
                {
                    return trackToBuild.Rotation.Simplify() == track.Rotation.Simplify();
                }
                return trackToBuild.Rotation == track.Rotation;
            }
            return false;
        }

        protected override void Rebuild(List<Road> tracksToBuild, List<Road> tracksToRemove)
        {
            LazyManager<RoadRebuilder>.Current.Rebuild(tracksToBuild, tracksToRemove);
        }

        protected override VirtualTrackPathfinder CreatePathfinder()
        {
            return new RoadPathfinder();
        }

        /// <summary>
        /// First joint of the straight asset facing the given direction.
        /// </summary>
        protected override TrackJoint GetElementaryTrackJoint(Direction4 direction)
        {
            return LazyManager<RoadManager>.Current.GetAsset(TrackAsset.AssetId, GetRotation(direction), RoadType.Straight).Joints[0];
        }

        protected override Direction4 GetDirection(Vector3 vector)
        {
            return Direction4Helper.GetDirection(vector);
        }

        protected override Xz GetForward(Direction4 direction)
        {
            return Direction4Helper.GetForward(direction);
        }

        protected override BuildingRotation GetRotation(Direction4 direction)
        {
            return Direction4Helper.GetRotation(direction);
        }

        /// <summary>
        /// Maps a pathfinder node type to the matching straight or slope road asset and picks the
        /// joint to attach. Rotated node types use the direction's rotation plus Rotate180 and take
        /// joint 1 instead of joint 0. Any other node type throws ArgumentException.
        /// </summary>
        protected override TrackJoint GetTrackJoint(Direction4 direction, Node virtualTrack)
        {
            var rotation = GetRotation(direction);
            var rotation90 = rotation.Add(BuildingRotation.Rotate180);
            if (virtualTrack.Type == RoadPathfinder.Straight)
            {
                return LazyManager<RoadManager>.Current.GetAsset(TrackAsset.AssetId, rotation, RoadType.Straight).Joints[0];
            }
            if (virtualTrack.Type == RoadPathfinder.SlopeIn)
            {
                return LazyManager<RoadManager>.Current.GetAsset(TrackAsset.AssetId, rotation, RoadType.StraightSlopeIn).Joints[0];
            }
            if (virtualTrack.Type == RoadPathfinder.SlopeInRotated)
            {
                return LazyManager<RoadManager>.Current.GetAsset(TrackAsset.AssetId, rotation90, RoadType.StraightSlopeIn).Joints[1];
            }
            if (virtualTrack.Type == RoadPathfinder.Slope)
            {
                return LazyManager<RoadManager>.Current.GetAsset(TrackAsset.AssetId, rotation, RoadType.StraightSlope).Joints[0];
            }
            if (virtualTrack.Type == RoadPathfinder.SlopeRotated)
            {
                return LazyManager<RoadManager>.Current.GetAsset(TrackAsset.AssetId, rotation90, RoadType.StraightSlope).Joints[1];
            }
            if (virtualTrack.Type == RoadPathfinder.SlopeOut)
            {
                return LazyManager<RoadManager>.Current.GetAsset(TrackAsset.AssetId, rotation, RoadType.StraightSlopeOut).Joints[0];
            }
            if (virtualTrack.Type == RoadPathfinder.SlopeOutRotated)
            {
                return LazyManager<RoadManager>.Current.GetAsset(TrackAsset.AssetId, rotation90, RoadType.StraightSlopeOut).Joints[1];
            }
            if (virtualTrack.Type == RoadPathfinder.SlopeInOut)
            {
                return LazyManager<RoadManager>.Current.GetAsset(TrackAsset.AssetId, rotation, RoadType.StraightSlopeInOut).Joints[0];
            }
            if (virtualTrack.Type == RoadPathfinder.SlopeInOutRotated)
            {
                return LazyManager<RoadManager>.Current.GetAsset(TrackAsset.AssetId, rotation90, RoadType.StraightSlopeInOut).Joints[1];
            }
            throw new System.ArgumentException();
        }

        /// <summary>
        /// Casts the mouse ray onto a horizontal plane one unit above the voxel under the cursor,
        /// then snaps X and Z to cell centers by shifting by 0.5, rounding and shifting back.
        /// Example: x = 3.2 becomes 2.7, rounds to 3, returns 3.5.
        /// </summary>
        protected override Vector3 PickOrigin()
        {
            var v = new Vector3(0.5f, 0, 0.5f);
            var ray = CameraController.Current.Camera.ScreenPointToRay(Input.mousePosition);
            // The Raycast hit flag is not checked; only the distance it writes to num is used.
            new Plane(Vector3.up, (Vector3)VoxelRaycaster.GetVoxelPosition() + Vector3.up).Raycast(ray, out var num);
            return (ray.GetPoint(num) - v).Round() + v;
        }

        /// <summary>
        /// Same plane hit as PickOrigin but without snapping, so the target follows the cursor
        /// freely.
        /// </summary>
        protected override Vector3 PickTarget()
        {
            var ray = CameraController.Current.Camera.ScreenPointToRay(Input.mousePosition);
            new Plane(Vector3.up, (Vector3)VoxelRaycaster.GetVoxelPosition() + Vector3.up).Raycast(ray, out var num);
            return ray.GetPoint(num);
        }

        /// <summary>
        /// Runs at most three passes. Each pass either appends one straight run and stops, or
        /// appends a straight run followed by a turn piece, moving origin and direction forward
        /// through the ref arguments.
        /// </summary>
        protected override void Resolve(TrackBuilderToolMode mode, List<VirtualTrack> virtualTracks, Vector3 origin, Direction4 direction, Vector3 target, bool canTurn)
        {
            for (var i = 0; i < 3; i++)
            {
                var decomposition = Decompose(origin, direction, target);
                // Goes straight when turning is off, or when the target is less than 2 to the side
                // and still ahead.
                if (!canTurn || (decomposition.Right < 2 && decomposition.ForwardInt > 0))
                {
                    Append(mode, virtualTracks, ref origin, ref direction, decomposition.ForwardInt);
                    break;
                }
                var rotation = GetRotation(direction);
                // Counter-clockwise turns use the asset rotated a further 90 degrees and attach it
                // at point 3 instead of 0.
                if (!decomposition.Clockwise)
                {
                    rotation = rotation.Add(BuildingRotation.Rotate90);
                }
                var roadType = decomposition.Clockwise ? RoadType.TurnRight : RoadType.TurnRight;
                var dryPoint = decomposition.Clockwise ? 0 : 3;
                // The straight run stops short of the turn. Example: Forward 5.3 gives
                // RoundToInt(5.8) = 6, minus 2 = 4 pieces.
                Append(mode, virtualTracks, ref origin, ref direction, Mathf.RoundToInt(decomposition.Forward + 0.5f) - 2);
                Append(mode, virtualTracks, ref origin, ref direction, LazyManager<RoadManager>.Current.GetAsset(TrackAsset.AssetId, rotation, roadType), dryPoint);
                // After a turn, the loop stops when the pre-turn side offset was below 3 and the
                // target was ahead; otherwise it re-decomposes from the new origin.
                if (decomposition.Right < 3 && decomposition.ForwardInt > 0)
                {
                    break;
                }
            }
        }

        /// <summary>
        /// Sloped pieces get an embankment only in Normal or Tunnel mode; every other mode builds
        /// them without one.
        /// </summary>
        protected override Road Take(TrackBuilderToolMode mode, VirtualTrack virtualTrack)
        {
            var roadType = ((Road)virtualTrack.Joint.Track).Type;
            var withEmbankment = false;
            if (mode == TrackBuilderToolMode.Normal || mode == TrackBuilderToolMode.Tunnel)
            {
                withEmbankment = RequiresEmbankment(roadType);
            }
            return LazyManager<RoadManager>.Current.Take(TrackAsset.AssetId, virtualTrack.Joint.Track.Rotation, roadType, withEmbankment);
        }

        private bool RequiresEmbankment(RoadType roadType)
        {
            return roadType == RoadType.StraightSlope || roadType == RoadType.StraightSlopeIn || 
                   roadType == RoadType.StraightSlopeOut || roadType == RoadType.StraightSlopeInOut ;
        }

        /// <summary>
        /// Fixed half-size of the build cursor for roads.
        /// </summary>
        protected override float GetHalfCursorSize()
        {
            return 1.5f;
        }
    }
}
