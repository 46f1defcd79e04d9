/*
 * Extends the shared track builder so it lays pipes on a four-direction grid. Pipes can go
 * straight, or up and down through three-part slopes made of a slope-in piece, slope pieces and a
 * slope-out piece. Each of these can also be used turned 180 degrees to go downhill. The picking
 * and Resolve steps follow the conveyor tool, but the plane sits half a cell higher and turns use
 * a slope-in turn piece. Every bridge and tunnel override throws NotSupportedException.
 */
using QuateRel;
using QuateRel.Tracks;
using QuateRel.Tracks.Pipes;
using Kino;
using System;
using System.Collections.Generic;
using UnityEngine;
using QuateRel.Tools.TrackBuilder;

namespace QuateRel.Tools.TrackBuilder
{
    public class PipeBuilderTool : TrackBuilderTool<Pipe, PipeBridge, PipeTunnel, Direction4>
    {
        public PipeBuilderTool(Pipe asset) : base(asset)
        {
        }

        protected override VirtualTrackPathfinder CreatePathfinder()
        {
            return new PipePathfinder();
        }

        protected override TrackJoint GetElementaryTrackJoint(Direction4 direction)
        {
            var track = PipeManager.Current.GetAsset(TrackAsset.AssetId, GetRotation(direction), PipeType.Straight, false);
            return track.Joints[0];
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
        /// Each ascending node type uses its piece at the direction's rotation and enters at joint
        /// 0. Each Rotated type uses the same piece turned 180 degrees and enters at joint 1, so
        /// the path meets it from the far end. Node types not listed here throw.
        /// </summary>
        protected override TrackJoint GetTrackJoint(Direction4 direction, Node virtualTrack)
        {
            var rotation = GetRotation(direction);
            var rotation2 = rotation.Add(BuildingRotation.Rotate180);

            if (virtualTrack.Type == PipePathfinder.Straight)
            {
                return PipeManager.Current.GetAsset(TrackAsset.AssetId, rotation, PipeType.Straight, false).Joints[0];
            }
            else
            if (virtualTrack.Type == PipePathfinder.SlopeIn)
            {
                return PipeManager.Current.GetAsset(TrackAsset.AssetId, rotation, PipeType.StraightSlopeIn, false).Joints[0];
            }
            else
            if (virtualTrack.Type == PipePathfinder.SlopeInRotated)
            {
                return PipeManager.Current.GetAsset(TrackAsset.AssetId, rotation2, PipeType.StraightSlopeIn, false).Joints[1];
            }
            else
            if (virtualTrack.Type == PipePathfinder.Slope)
            {
                return PipeManager.Current.GetAsset(TrackAsset.AssetId, rotation, PipeType.StraightSlope, false).Joints[0];
            }
            else
            if (virtualTrack.Type == PipePathfinder.SlopeRotated)
            {
                return PipeManager.Current.GetAsset(TrackAsset.AssetId, rotation2, PipeType.StraightSlope, false).Joints[1];
            }
            else
            if (virtualTrack.Type == PipePathfinder.SlopeOut)
            {
                return PipeManager.Current.GetAsset(TrackAsset.AssetId, rotation, PipeType.StraightSlopeOut, false).Joints[0];
            }
            else
            if (virtualTrack.Type == PipePathfinder.SlopeOutRotated)
            {
                return PipeManager.Current.GetAsset(TrackAsset.AssetId, rotation2, PipeType.StraightSlopeOut, false).Joints[1];
            }

            throw new ArgumentException();
        }

        protected override Vector3 PickOrigin()
        {
            // The plane sits 1.5 units above the hit voxel, and all three axes are snapped. The
            // height therefore also lands on a half-cell value, which matches the plane's y.
            var pickOffset = new Vector3(0.5f, 0.5f, 0.5f);
            var containingVoxel = (Vector3)VoxelRaycaster.GetVoxelPosition();
            var plane = new Plane(Vector3.up, containingVoxel + Vector3.up + new Vector3(0f, 0.5f, 0f));
            var ray = CameraController.Current.Camera.ScreenPointToRay(Input.mousePosition);
            plane.Raycast(ray, out float distance);
            return (ray.GetPoint(distance) - pickOffset).Round() + pickOffset;
        }

        protected override Vector3 PickTarget()
        {
            // Uses the same raised plane as PickOrigin and returns the unsnapped hit point.
            var containingVoxel = (Vector3)VoxelRaycaster.GetVoxelPosition();
            var offset = new Vector3(0f, 0.5f, 0f);
            var plane = new Plane(Vector3.up, containingVoxel + Vector3.up + offset);
            var ray = CameraController.Current.Camera.ScreenPointToRay(Input.mousePosition);
            plane.Raycast(ray, out float distance);
            return ray.GetPoint(distance);
        }

        protected override void Resolve(TrackBuilderToolMode mode, List<VirtualTrack> virtualTracks, Vector3 origin, Direction4 direction, Vector3 target, bool canTurn)
        {
            // Runs at most three passes, and each one breaks the target down again from the origin
            // and direction that Append moved forward.
            for (int i = 0; i < 3; i++)
            {
                var decomposition = Decompose(origin, direction, target);
                if (!canTurn || (decomposition.Right < 1f && decomposition.ForwardInt > 0))
                {
                    Append(mode, virtualTracks, ref origin, ref direction, decomposition.ForwardInt);
                    break;
                }
                var rotation = GetRotation(direction);
                if (!decomposition.Clockwise)
                {
                    rotation = rotation.Add(BuildingRotation.Rotate90);
                }
                var type = decomposition.Clockwise ? PipeType.SlopeInTurnRight : PipeType.SlopeInTurnRight;
                // A left turn uses the piece rotated a further 90 degrees and joint index 1. A
                // right turn uses joint 0. Neither is flipped.
                var turnRight = decomposition.Clockwise ? 0 : 1;
                // The straight run before the turn is ForwardInt minus one, so the turn piece
                // takes the last forward cell.
                Append(mode, virtualTracks, ref origin, ref direction, decomposition.ForwardInt - 1);
                Append(mode, virtualTracks, ref origin, ref direction, PipeManager.Current.GetAsset(TrackAsset.AssetId, rotation, type, false), turnRight, false);
                if (decomposition.Right < 1f && decomposition.Forward > 0f)
                {
                    break;
                }
            }
        }

        protected override Pipe Take(TrackBuilderToolMode mode, VirtualTrack virtualTrack)
        {
            // Unlike conveyors, the embankment here does not depend on mode. Any StraightSlope
            // pipe is taken with one.
            return PipeManager.Current.Take(TrackAsset.AssetId, virtualTrack.Joint.Track.Rotation, ((Pipe)virtualTrack.Joint.Track).Type, this.RequiresEmbankment(virtualTrack));
        }
        
        private bool RequiresEmbankment(VirtualTrack virtualTrack)
        {
            return ((Pipe)virtualTrack.Joint.Track).Type == PipeType.StraightSlope;
        }

        protected override float GetHalfCursorSize()
        {
            return 0.5f;
        }

        /// <summary>
        /// Pipes have no bridge or tunnel pieces. Any call to the bridge or tunnel overrides below
        /// throws NotSupportedException.
        /// </summary>
        protected override PipeBridge CreateBridgeBody(Pipe track)
        {
            throw new NotSupportedException();
        }

        protected override PipeBridge CreateBridgeSpan(Pipe track)
        {
            throw new NotSupportedException();
        }

        protected override PipeBridge CreateBridgePier(Pipe track, int height)
        {
            throw new NotSupportedException();
        }

        protected override bool IsBridgeSpan(Pipe track)
        {
            throw new NotSupportedException();
        }

        protected override bool SkipBridgePier(Pipe track, int height)
        {
            throw new NotSupportedException();
        }

        protected override int GetPierExtraHeight(Pipe track)
        {
            throw new NotSupportedException();
        }

        protected override PipeTunnel CreateTunnel(Pipe track, TrackTunnelType type)
        {
            throw new NotSupportedException();
        }

        protected override bool IsTunnelBody(Pipe track)
        {
            throw new NotSupportedException();
        }
    }
}
