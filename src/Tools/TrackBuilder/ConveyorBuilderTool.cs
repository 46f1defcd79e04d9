/*
 * Extends the shared track builder so it lays conveyors on a four-direction grid. The cursor is
 * snapped to cell centres to give an origin. Resolve turns the origin and target into runs of
 * straight pieces and right-turn pieces, which may be flipped. Take then pulls concrete conveyors
 * for each virtual track, adding an embankment to slopes. Before building, Validate checks that
 * the new conveyors, together with every conveyor reachable from the origin and from the tracks
 * being removed, fit inside a square span of MaxLength cells.
 */
using System;
using System.Collections.Generic;
using Kino;
using UnityEngine;
using QuateRel;
using QuateRel.Tracks;
using QuateRel.Tracks.Conveyors;

namespace QuateRel.Tools.TrackBuilder
{
    public class ConveyorBuilderTool : TrackBuilderTool<Conveyor, ConveyorBridge, ConveyorTunnel, Direction4>
    {
        /// <summary>
        /// Scratch list used only inside CheckLength. It is filled with conveyors to visit and is
        /// always emptied in the finally block, so it holds nothing between calls.
        /// </summary>
        private readonly UniqueList<Conveyor> _connectedConveyors = new UniqueList<Conveyor>();
        
        public ConveyorBuilderTool(Conveyor asset) : base(asset)
        {
        }

        /// <summary>
        /// Two pieces count as the same when asset, position, type and embankment all match. After
        /// that, rotation is compared according to type. An X junction matches at any rotation. A
        /// straight piece matches when both rotations give the same Simplify() result. Every other
        /// type needs an exact rotation match.
        /// </summary>
        protected override bool AlreadyBuilt(Conveyor trackToBuild, Conveyor track)
        {
            if (trackToBuild.AssetId == track.AssetId)
            {
                if (trackToBuild.Position == track.Position)
                {
                    if (trackToBuild.Type == track.Type)
                    {
                        if (trackToBuild.WithEmbankment == track.WithEmbankment)
                        {
                            if (trackToBuild.Type == ConveyorType.XJunction)
                            {
                                return true;
                            }
                            if (trackToBuild.Type == ConveyorType.Straight)
                            {
                                return trackToBuild.Rotation.Simplify() == track.Rotation.Simplify();
                            }
                            return trackToBuild.Rotation == track.Rotation;
                        }
                    }
                }
            }
            return false;
        }

        protected override ConveyorBridge CreateBridgeBody(Conveyor track)
        {
            var bridge = UnityEngine.Object.Instantiate(BridgeAsset);
            // The bridge body takes the conveyor's own type and no pier height.
            bridge.SetType(TrackBridgeType.Body, track.Type, 0);
            return bridge;
        }

        protected override ConveyorBridge CreateBridgePier(Conveyor track, int height)
        {
            var bridge = UnityEngine.Object.Instantiate(BridgeAsset);
            bridge.SetType(TrackBridgeType.Pier, track.Type, height);
            return bridge;
        }

        protected override ConveyorBridge CreateBridgeSpan(Conveyor track)
        {
            var bridge = UnityEngine.Object.Instantiate(BridgeAsset);
            // A span is always built as a straight conveyor with height 0, whatever the type of
            // the track passed in.
            bridge.SetType(TrackBridgeType.Span, ConveyorType.Straight, 0);
            return bridge;
        }

        protected override VirtualTrackPathfinder CreatePathfinder()
        {
            return new ConveyorPathfinder();
        }

        protected override ConveyorTunnel CreateTunnel(Conveyor track, TrackTunnelType type)
        {
            var tunnel = UnityEngine.Object.Instantiate(TunnelAsset);
            tunnel.SetType(type);
            return tunnel;
        }

        protected override Direction4 GetDirection(Vector3 vector)
        {
            return Direction4Helper.GetDirection(vector);
        }

        protected override TrackJoint GetElementaryTrackJoint(Direction4 direction)
        {
            // Uses the joint at index 0 of a flat straight conveyor facing the direction's
            // rotation. It is looked up from the manager as a template and is not instantiated
            // here.
            var track = ConveyorManager.Current.GetAsset(TrackAsset.AssetId, GetRotation(direction), ConveyorType.Straight, false);
            return track.Joints[0];
        }

        protected override Xz GetForward(Direction4 direction)
        {
            return Direction4Helper.GetForward(direction);
        }

        protected override float GetHalfCursorSize()
        {
            return 0.5f;
        }

        /// <summary>
        /// Only descending slopes are reported as flipped, because they are built from the slope
        /// asset turned around.
        /// </summary>
        protected override bool GetIsFlipped(Node virtualTrack)
        {
            return virtualTrack.Type == ConveyorPathfinder.SlopeRotated;
        }

        protected override int GetPierExtraHeight(Conveyor track)
        {
            // A slope piece rises one level, so its pier needs one extra unit.
            if (track.Type == ConveyorType.StraightSlope)
            {
                return 1;
            }
            return 0;
        }

        protected override BuildingRotation GetRotation(Direction4 direction)
        {
            return Direction4Helper.GetRotation(direction);
        }

        /// <summary>
        /// Picks the template piece for the node type and returns the joint where the path enters
        /// it. Straight and Slope use the piece at the direction's rotation and its joint 0.
        /// SlopeRotated uses the slope turned 180 degrees and enters at joint 1, so the path meets
        /// it from the high end and goes down. Any other node type throws.
        /// </summary>
        protected override TrackJoint GetTrackJoint(Direction4 direction, Node virtualTrack)
        {
            var rotation = GetRotation(direction);
            var rotation2 = rotation.Add(BuildingRotation.Rotate180);
            if (virtualTrack.Type == ConveyorPathfinder.Straight)
            {
                var track = ConveyorManager.Current.GetAsset(TrackAsset.AssetId, rotation, ConveyorType.Straight, false);
                return track.Joints[0];
            }
            else if (virtualTrack.Type == ConveyorPathfinder.Slope)
            {
                var track = ConveyorManager.Current.GetAsset(TrackAsset.AssetId, rotation, ConveyorType.StraightSlope, false);
                return track.Joints[0];
            }
            else if (virtualTrack.Type == ConveyorPathfinder.SlopeRotated)
            {
                var track = ConveyorManager.Current.GetAsset(TrackAsset.AssetId, rotation2, ConveyorType.StraightSlope, false);
                return track.Joints[1];
            }
            throw new ArgumentException();
        }

        protected override bool IsBridge(Conveyor trackToBuild)
        {
            // Slopes are always treated as bridged, whatever the base check says.
            return RequiresEmbankment(trackToBuild.Type) || base.IsBridge(trackToBuild);
        }

        protected override bool IsBridgeSpan(Conveyor track)
        {
            return track.Type == ConveyorType.Straight;
        }

        protected override bool IsTunnelBody(Conveyor track)
        {
            return track.Type == ConveyorType.Straight;
        }

        protected override Vector3 PickOrigin()
        {
            // The ray is cut by a horizontal plane one unit above the voxel under the cursor. The
            // point is moved back by half a cell, rounded, then moved forward again, so it lands
            // on a cell centre. For example, x 3.2 becomes 2.7, rounds to 3, and gives 3.5.
            var pickOffset = new Vector3(0.5f, 0f, 0.5f);
            var ray = CameraController.Current.Camera.ScreenPointToRay(Input.mousePosition);
            var containingVoxel = (Vector3)VoxelRaycaster.GetVoxelPosition();
            var plane = new Plane(Vector3.up, containingVoxel + Vector3.up);
            plane.Raycast(ray, out var distance);
            return (ray.GetPoint(distance) - pickOffset).Round() + pickOffset;
        }

        protected override Vector3 PickTarget()
        {
            // Uses the same plane as PickOrigin but returns the raw hit point without snapping, so
            // the target can lie anywhere within a cell.
            var ray = CameraController.Current.Camera.ScreenPointToRay(Input.mousePosition);
            var containingVoxel = (Vector3)VoxelRaycaster.GetVoxelPosition();
            var plane = new Plane(Vector3.up, containingVoxel + Vector3.up);
            plane.Raycast(ray, out var distance);
            return ray.GetPoint(distance);
        }

        protected override void Rebuild(List<Conveyor> tracksToBuild, List<Conveyor> tracksToRemove)
        {
            ConveyorRebuilder.Current.Rebuild(tracksToBuild, tracksToRemove);
        }

        protected override void Resolve(TrackBuilderToolMode mode, List<VirtualTrack> virtualTracks, Vector3 origin, Direction4 direction, Vector3 target, bool canTurn)
        {
            // Allows at most three passes, and so at most three turns. Each pass breaks the target
            // down again from the current origin and direction, because Append moves both forward.
            for (int i = 0; i < 3; i++)
            {
                var decomposition = Decompose(origin, direction, target);
                // Without turning, or when the target lies ahead and less than a cell to the side,
                // a single straight run reaches it and the loop ends.
                if (!canTurn || (decomposition.Right < 1f && decomposition.ForwardInt > 0))
                {
                    Append(mode, virtualTracks, ref origin, ref direction, decomposition.ForwardInt);
                    break;
                }
                // A left turn uses the right-turn piece rotated a further 90 degrees, with joint
                // index 3 and flipped. A right turn uses the piece as it is, with joint index 0.
                var rotation = GetRotation(direction);
                if (!decomposition.Clockwise)
                {
                    rotation = rotation.Add(BuildingRotation.Rotate90);
                }
                var turnRight = decomposition.Clockwise ? 0 : 3;
                var flip = !decomposition.Clockwise;
                // This straight run stops one cell short of the turn. For example, Forward 3.2
                // gives RoundToInt(3.7) - 1 = 3 pieces before the turn piece.
                Append(mode, virtualTracks, ref origin, ref direction, Mathf.RoundToInt(decomposition.Forward + 0.5f) - 1);
                Append(mode, virtualTracks, ref origin, ref direction, ConveyorManager.Current.GetAsset(TrackAsset.AssetId, rotation, ConveyorType.TurnRight, false), turnRight, flip);
                // Once the turn has put the target ahead and within a cell to the side, the next
                // pass is not needed.
                if (decomposition.Right < 1f && decomposition.Forward > 0f)
                {
                    break;
                }
            }
        }

        protected override bool SkipBridgePier(Conveyor track, int height)
        {
            return false;
        }

        protected override Conveyor Take(TrackBuilderToolMode mode, VirtualTrack virtualTrack)
        {
            // Reads the type from the template behind the virtual track's joint. Only Build and
            // Tunnel modes can add an embankment, and then only to slopes, so other modes always
            // take pieces without one.
            var type = ((Conveyor)virtualTrack.Joint.Track).Type;
            var embankment = false;
            if (mode == TrackBuilderToolMode.Build || mode == TrackBuilderToolMode.Tunnel)
            {
                embankment = RequiresEmbankment(type);
            }
            return ConveyorManager.Current.Take(TrackAsset.AssetId, virtualTrack.Joint.Track.Rotation, type, embankment);
        }

        protected override bool Validate(double price, Vector3 hintPosition)
        {
            // The length limit is checked before the base checks, so a path that is too long shows
            // its own error instead of a generic one.
            if (!CheckLength())
            {
                ToolHintManager.Current.ShowError(hintPosition, price, S.TrackBuilderToolConveyorTooLong);
                return false;
            }
            return base.Validate(price, hintPosition);
        }

        private bool CheckLength()
        {
            // Starts from an inverted box so that the first position checked sets min and max to
            // itself, giving size zero.
            var min = new Xz(int.MaxValue, int.MaxValue);
            var max = new Xz(int.MinValue, int.MinValue);

            // tracks to build
            for (int i = 0; i < TracksToBuild.Count; i++)
            {
                var conveyor = TracksToBuild[i];

                if (!CheckLength(conveyor, ref min, ref max))
                {
                    return false;
                }
            }

            try
            {
                // origin
                if (OriginTrack != null)
                {
                    // Collects the seeds: the origin conveyor and each non-null conveyor being
                    // removed. The walk below follows connections outward from these.
                    _connectedConveyors.Add(OriginTrack);
                }

                // track to remove
                for (int i = 0; i < TracksToRemove.Count; i++)
                {
                    var trackToRemove = TracksToRemove[i];
                    if (trackToRemove != null)
                    {
                        _connectedConveyors.Add(trackToRemove);
                    }
                }

                // connected tracks
                for (int i = 0; i < _connectedConveyors.Count; i++)
                {
                    var connectedConveyor = _connectedConveyors[i];

                    for (int k = 0; k < connectedConveyor.ConnectionCount; k++)
                    {
                        var connectedConnections = connectedConveyor.GetConnection(k).OuterConnections;
                        for (int j = 0; j < connectedConnections.Count; j++)
                        {
                            var mainConveyor = (Conveyor)connectedConnections[j].Track;

                            if (!CheckLength(mainConveyor, ref min, ref max))
                            {
                                return false;
                            }

                            _connectedConveyors.Add(mainConveyor);
                        }
                    }
                }
            }
            finally
            {
                // Clearing here also covers the early returns inside the try, so the next call
                // starts with an empty list.
                _connectedConveyors.Clear();
            }

            return true;
        }

        private bool CheckLength(Conveyor conveyor, ref Xz min, ref Xz max)
        {
            // Adds the conveyor's ground position to the running box and tests the span against
            // this conveyor's limit. The comparison is strict. With points (0,0) and (5,2) the
            // size is (5,2), which passes for a MaxLength of 6 but fails for 5.
            var xz = (Xz)conveyor.Position;
            min = Xz.Min(min, xz);
            max = Xz.Max(max, xz);
            var size = max - min;
            return size.X < conveyor.MaxLength && size.Z < conveyor.MaxLength;
        }

        private bool RequiresEmbankment(ConveyorType conveyorType)
        {
            return conveyorType == ConveyorType.StraightSlope;
        }
    }
}
