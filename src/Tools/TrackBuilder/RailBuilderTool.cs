/*
 * Specializes the generic track builder for rails laid in eight directions. It supplies the
 * rail-specific answers the base tool asks for: which pieces become bridges, piers, tunnels or
 * embankments, when a new rail may sit over an existing one, and what a piece costs. It also maps
 * pathfinder nodes and cursor positions to concrete rail assets and joints. Resolve turns an
 * origin, heading and target into a chain of straight runs and turn pieces. An electrification
 * mode lives in the tool's settings object, is shown on a hotkey caption, is cycled by that hotkey
 * once its research is complete, and feeds ghosts and prices. SetupHotkeyUI must run before
 * ElectrificationMode is assigned, because the setter writes to the hotkey it creates.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;
using QuateRel;
using QuateRel.Buildings;
using QuateRel.Game.UI;
using QuateRel.Researches;
using QuateRel.Tools;
using QuateRel.Tracks;
using QuateRel.Tracks.Rails;

namespace QuateRel.Tools.TrackBuilder
{
    public class RailBuilderTool : TrackBuilderTool<Rail, RailBridge, RailTunnel, Direction8>
    {
        /// <summary>
        /// Created in SetupHotkeyUI, and the ElectrificationMode setter rewrites its caption, so
        /// the mode must not be assigned before that call.
        /// </summary>
        private HotkeyPanelItem _electrificationHotkey;
        /// <summary>
        /// Loaded in SetupHotkeyUI by asset id; ElectrificationAvailable asks the research manager
        /// whether this research is completed.
        /// </summary>
        private Research _electrificationResearch;
        /// <summary>
        /// The cast relies on CreateToolSettings, which returns a RailBuilderToolSettings instance.
        /// </summary>
        protected RailBuilderTool.RailBuilderToolSettings ToolSettings
        {
            get
            {
                return (RailBuilderTool.RailBuilderToolSettings)base.ToolSettings;
            }
        }
        public RailElectrificationMode ElectrificationMode
        {
            get
            {
                return this.ToolSettings.ElectrificationMode;
            }
            // Storing the mode and rewriting the hotkey caption happen together, so after any
            // assignment, including the self-assignment in SetupHotkeyUI, the caption shows the
            // stored mode.
            set
            {
                this.ToolSettings.ElectrificationMode = value;
                HotkeyPanelItem electrificationHotkey = this._electrificationHotkey;
                string @string = S.RailBuilderToolElectrification;
                electrificationHotkey.SetCaption(string.Format(@string, TrackBuilderToolHelper.ToDisplayString(this.ElectrificationMode)));
            }
        }
        /// <summary>
        /// Evaluated on every read, so the hotkey becomes usable as soon as the research completes,
        /// without running setup again.
        /// </summary>
        public bool ElectrificationAvailable
        {
            get
            {
                return LazyManager<ResearchManager>.Current.IsCompleted(this._electrificationResearch);
            }
        }
        public RailBuilderTool(Rail asset) : base(asset)
        {
        }
        /// <summary>
        /// Only plain straight pieces count as tunnel body; diagonals, curves and slopes do not.
        /// </summary>
        protected override bool IsTunnelBody(Rail track)
        {
            return track.Type == RailType.Straight;
        }
        protected override RailTunnel CreateTunnel(Rail track, TrackTunnelType type)
        {
            RailTunnel railTunnel = UnityEngine.Object.Instantiate<RailTunnel>(this.TunnelAsset);
            railTunnel.SetType(type);
            return railTunnel;
        }
        /// <summary>
        /// Bridge mode is not offered on diagonal headings: a diagonal direction in Bridge mode
        /// falls back to Default, while every other combination keeps the requested mode.
        /// </summary>
        protected override TrackBuilderToolMode GetMode(TrackBuilderToolMode mode, Direction8 direction)
        {
            bool flag = mode == TrackBuilderToolMode.Bridge && this.GetDiagonal(direction);
            TrackBuilderToolMode result;
            if (flag)
            {
                result = TrackBuilderToolMode.Default;
            }
            else
            {
                result = mode;
            }
            return result;
        }
        /// <summary>
        /// At height 1 the straight and diagonal slope-in pieces get no pier; any other height or
        /// type returns false.
        /// </summary>
        protected override bool SkipBridgePier(Rail track, int height)
        {
            RailType type = track.Type;
            return height == 1 && (type == RailType.StraightSlopeIn || type == RailType.DiagonalSlopeIn);
        }
        /// <summary>
        /// The eight sloped types, the same set RequiresEmbankment lists, need piers one unit
        /// taller; every other type gets 0.
        /// </summary>
        protected override int GetPierExtraHeight(Rail track)
        {
            RailType type = track.Type;
            int result;
            if (type != RailType.StraightSlope && type != RailType.StraightSlopeIn && type != RailType.StraightSlopeOut && type != RailType.StraightSlopeInOut && type != RailType.DiagonalSlope && type != RailType.DiagonalSlopeIn && type != RailType.DiagonalSlopeOut && type != RailType.DiagonalSlopeInOut)
            {
                result = 0;
            }
            else
            {
                result = 1;
            }
            return result;
        }
        protected override bool IsBridgeSpan(Rail track)
        {
            RailType type = track.Type;
            return type == RailType.Straight || type == RailType.Diagonal;
        }
        /// <summary>
        /// Every sloped type counts as a bridge piece whatever the base class decides; other types
        /// fall back to the base check.
        /// </summary>
        protected override bool IsBridge(Rail track)
        {
            return this.RequiresEmbankment(track.Type) || base.IsBridge(track);
        }
        protected override RailBridge CreateBridgeBody(Rail track)
        {
            RailBridge railBridge = UnityEngine.Object.Instantiate<RailBridge>(this.BridgeAsset);
            railBridge.SetType(TrackBridgeType.Body, track.Type, 0);
            return railBridge;
        }
        /// <summary>
        /// Spans are created with the Straight rail type whatever the type of the track passed in,
        /// unlike bodies and piers, which take the track's own type.
        /// </summary>
        protected override RailBridge CreateBridgeSpan(Rail track)
        {
            RailBridge railBridge = UnityEngine.Object.Instantiate<RailBridge>(this.BridgeAsset);
            railBridge.SetType(TrackBridgeType.Span, RailType.Straight, 0);
            return railBridge;
        }
        protected override RailBridge CreateBridgePier(Rail track, int height)
        {
            RailBridge railBridge = UnityEngine.Object.Instantiate<RailBridge>(this.BridgeAsset);
            railBridge.SetType(TrackBridgeType.Pier, track.Type, height);
            return railBridge;
        }
        /// <summary>
        /// A new rail may go over an existing rail in two cases: both pieces are in the overlap set
        /// of CanOverlap, or some connectable joint of the new piece faces (IsOpposite) a
        /// connectable joint of the existing one at nearly the same point. Non-rail buildings, and
        /// rails meeting neither case, go to the base rule.
        /// </summary>
        protected override bool CanBuildOver(Rail track, Building building)
        {
            bool flag = building is Rail;
            bool result;
            if (flag)
            {
                bool flag2 = this.CanOverlap(track) && this.CanOverlap(building as Rail);
                if (flag2)
                {
                    result = true;
                    return result;
                }
                var joints = track.Joints;
                foreach (TrackJoint current in joints)
                {
                    bool connectable = current.Connectable;
                    if (connectable)
                    {
                        var joints2 = (building as Rail).Joints;
                        foreach (TrackJoint current2 in joints2)
                        {
                            bool connectable2 = current2.Connectable;
                            if (connectable2)
                            {
                                // The 0.1 distance tolerance absorbs float error between joint
                                // positions of separately placed pieces.
                                bool flag3 = current.IsOpposite(current2) && Vector3.Distance(current.Position, current2.Position) < 0.1f;
                                if (flag3)
                                {
                                    result = true;
                                    return result;
                                }
                            }
                        }
                    }
                }
            }
            return base.CanBuildOver(track, building);
        }
        /// <summary>
        /// Straights, diagonals, their caps and both turns may overlap one another; slopes may not.
        /// </summary>
        private bool CanOverlap(Rail rail)
        {
            return rail.Type == RailType.Straight || rail.Type == RailType.StraightCap || rail.Type == RailType.Diagonal || rail.Type == RailType.DiagonalCap || rail.Type == RailType.TurnRight || rail.Type == RailType.TurnLeft;
        }
        /// <summary>
        /// The rail helper checks price, hint position and the rails queued for removal first; base
        /// validation runs only if that passes.
        /// </summary>
        protected override bool Validate(double price, Vector3 hintPosition)
        {
            return TrackBuilderToolHelper.Validate<Rail>(price, hintPosition, this.TracksToRemove) && base.Validate(price, hintPosition);
        }
        /// <summary>
        /// A piece counts as already built when asset id, position, type and embankment flag match
        /// and the rotations agree. Straight and diagonal pieces compare rotations after Simplify,
        /// so two rotations that Simplify maps to one value match; every other type needs an exact
        /// rotation match.
        /// </summary>
        protected override bool AlreadyBuilt(Rail trackToBuild, Rail track)
        {
            bool flag = trackToBuild.AssetId == track.AssetId && trackToBuild.Position == track.Position && trackToBuild.Type == track.Type && trackToBuild.WithEmbankment == track.WithEmbankment;
            bool result;
            if (flag)
            {
                bool flag2 = trackToBuild.Type == RailType.Straight || trackToBuild.Type == RailType.Diagonal;
                if (flag2)
                {
                    result = (trackToBuild.Rotation.Simplify() == track.Rotation.Simplify());
                }
                else
                {
                    result = (trackToBuild.Rotation == track.Rotation);
                }
            }
            else
            {
                result = false;
            }
            return result;
        }
        protected override TrackBuilderTool<Rail, RailBridge, RailTunnel, Direction8>.TrackBuilderToolSettings CreateToolSettings()
        {
            return new RailBuilderTool.RailBuilderToolSettings();
        }
        /// <summary>
        /// The hotkey is added with an empty caption, and the ElectrificationMode assignment below
        /// fills it in. On first use the mode starts at None; otherwise the stored mode is assigned
        /// to itself only to run the setter and refresh the caption.
        /// </summary>
        protected override void SetupHotkeyUI()
        {
            base.SetupHotkeyUI();
            this._electrificationResearch = Manager<AssetLibrary>.Current.Get<Research>("base/rails_2.research");
            this._electrificationHotkey = LazyManager<HotkeyPanel>.Current.Add(string.Empty).AddKey(Manager<Settings>.Current.ElectrificationKey);
            bool toolSettingsRequiresInitialization = this.ToolSettingsRequiresInitialization;
            if (toolSettingsRequiresInitialization)
            {
                this.ElectrificationMode = RailElectrificationMode.None;
            }
            else
            {
                this.ElectrificationMode = this.ElectrificationMode;
            }
        }
        /// <summary>
        /// With electrification on, a rail costs its own price plus its electrification price; with
        /// it off, or for non-rail buildings, the base price applies.
        /// </summary>
        protected override double GetPrice(Building building)
        {
            bool flag = this.ElectrificationMode != RailElectrificationMode.None;
            double result;
            if (flag)
            {
                bool flag2 = building is Rail;
                if (flag2)
                {
                    result = (building as Rail).Price + (building as Rail).ElectrificationPrice;
                    return result;
                }
            }
            result = base.GetPrice(building);
            return result;
        }
        /// <summary>
        /// Additions and removals are handed over together as one batch to the rail rebuilder.
        /// </summary>
        protected override void Rebuild(List<Rail> tracksToBuild, List<Rail> tracksToRemove)
        {
            LazyManager<RailRebuilder>.Current.Rebuild(tracksToBuild, tracksToRemove);
        }
        /// <summary>
        /// While the hotkey is active and its key goes down, the mode steps through three values
        /// and wraps: (int)mode + 1 modulo 3, so 2 returns to 0. That frame returns false and the
        /// base update does not run.
        /// </summary>
        public override bool OnUpdate()
        {
            bool flag = ToolHelper.IsHotkeyActive(this._electrificationHotkey, this.ElectrificationAvailable) && ToolHelper.IsHotkeyDown(Manager<Settings>.Current.ElectrificationKey);
            bool result;
            if (flag)
            {
                this.ElectrificationMode = (RailElectrificationMode)(((int)this.ElectrificationMode + 1) % 3);
                result = false;
            }
            else
            {
                result = base.OnUpdate();
            }
            return result;
        }
        /// <summary>
        /// Copying the current mode onto each ghost rail makes the preview carry the same
        /// electrification as the build.
        /// </summary>
        protected override void OnGhostBuild(Building ghost)
        {
            bool flag = ghost is Rail;
            if (flag)
            {
                (ghost as Rail).ElectrificationMode = this.ElectrificationMode;
            }
        }
        protected override VirtualTrackPathfinder CreatePathfinder()
        {
            return new RailPathfinder();
        }
        /// <summary>
        /// The reference joint for a heading is joint 0 of the flat, unembanked straight or
        /// diagonal asset at that heading's rotation.
        /// </summary>
        protected override TrackJoint GetElementaryTrackJoint(Direction8 direction)
        {
            RailManager current = LazyManager<RailManager>.Current;
            int assetId = this.TrackAsset.AssetId;
            BuildingRotation rotation = this.GetRotation(direction);
            bool diagonal = this.GetDiagonal(direction);
            RailType railType = diagonal ? RailType.Diagonal : RailType.Straight;
            bool flag = false;
            return current.GetAsset(assetId, rotation, railType, flag).Joints[0];
        }
        protected override Direction8 GetDirection(Vector3 vector)
        {
            return Direction8Helper.GetDirection(vector);
        }
        protected override Xz GetForward(Direction8 direction)
        {
            return Direction8Helper.GetForward(direction);
        }
        protected override BuildingRotation GetRotation(Direction8 direction)
        {
            return Direction8Helper.GetRotation(direction);
        }
        private bool GetDiagonal(Direction8 direction)
        {
            return Direction8Helper.GetDiagonal(direction);
        }
        protected override float GetHalfCursorSize()
        {
            return 1f;
        }
        /// <summary>
        /// Embankment is requested only in Default and Tunnel modes, for sloped types or where
        /// CheckHeight rejects the virtual track; other modes never get one. The piece is taken
        /// with this tool's asset id and the pathfinder piece's rotation and type.
        /// </summary>
        protected override Rail Take(TrackBuilderToolMode mode, VirtualTrack virtualTrack)
        {
            Rail rail = (Rail)virtualTrack.Joint.Track;
            RailType type = rail.Type;
            bool flag = false;
            if (mode == TrackBuilderToolMode.Default || mode == TrackBuilderToolMode.Tunnel)
            {
                flag = (this.RequiresEmbankment(type) || !this.CheckHeight(virtualTrack));
            }
            RailManager current = LazyManager<RailManager>.Current;
            int assetId = this.TrackAsset.AssetId;
            BuildingRotation rotation = virtualTrack.Joint.Track.Rotation;
            bool withEmbankment = flag;
            return current.Take(assetId, rotation, type, withEmbankment);
        }
        /// <summary>
        /// True for the eight sloped types, straight and diagonal; every other type returns false.
        /// </summary>
        private bool RequiresEmbankment(RailType railType)
        {
            bool result;
            switch (railType)
            {
                case RailType.StraightSlope:
                case RailType.StraightSlopeIn:
                case RailType.StraightSlopeOut:
                case RailType.StraightSlopeInOut:
                case RailType.DiagonalSlope:
                case RailType.DiagonalSlopeIn:
                case RailType.DiagonalSlopeOut:
                case RailType.DiagonalSlopeInOut:
                    {
                        result = true;
                        return result;
                    }
            }
            result = false;
            return result;
        }
        /// <summary>
        /// Maps a pathfinder node type to the matching rail asset's joint for the heading. Plain
        /// node types use the asset at the heading's rotation and its joint 0. Each Rotated variant
        /// uses the same sloped type turned 180 degrees and its joint 1, entering the piece from
        /// the other end. For example, a diagonal heading with SlopeRotated yields joint 1 of
        /// DiagonalSlope at the heading rotation plus 180. An unrecognized node type throws
        /// ArgumentException.
        /// </summary>
        protected override TrackJoint GetTrackJoint(Direction8 direction, Node virtualTrack)
        {
            bool diagonal = this.GetDiagonal(direction);
            RailType railType = diagonal ? RailType.Diagonal : RailType.Straight;
            RailType railType2 = diagonal ? RailType.DiagonalSlopeIn : RailType.StraightSlopeIn;
            RailType railType3 = diagonal ? RailType.DiagonalSlope : RailType.StraightSlope;
            RailType railType4 = diagonal ? RailType.DiagonalSlopeOut : RailType.StraightSlopeOut;
            RailType railType5 = diagonal ? RailType.DiagonalSlopeInOut : RailType.StraightSlopeInOut;
            BuildingRotation rotation = this.GetRotation(direction);
            BuildingRotation rotation2 = rotation.Add(BuildingRotation.Rotate180);
            bool flag = virtualTrack.Type == RailPathfinder.Straight;
            TrackJoint result;
            if (flag)
            {
                result = LazyManager<RailManager>.Current.GetAsset(this.TrackAsset.AssetId, rotation, railType, false).Joints[0];
            }
            else
            {
                bool flag2 = virtualTrack.Type == RailPathfinder.SlopeIn;
                if (flag2)
                {
                    result = LazyManager<RailManager>.Current.GetAsset(this.TrackAsset.AssetId, rotation, railType2, false).Joints[0];
                }
                else
                {
                    bool flag3 = virtualTrack.Type == RailPathfinder.SlopeInRotated;
                    if (flag3)
                    {
                        result = LazyManager<RailManager>.Current.GetAsset(this.TrackAsset.AssetId, rotation2, railType2, false).Joints[1];
                    }
                    else
                    {
                        bool flag4 = virtualTrack.Type == RailPathfinder.Slope;
                        if (flag4)
                        {
                            result = LazyManager<RailManager>.Current.GetAsset(this.TrackAsset.AssetId, rotation, railType3, false).Joints[0];
                        }
                        else
                        {
                            bool flag5 = virtualTrack.Type == RailPathfinder.SlopeRotated;
                            if (flag5)
                            {
                                result = LazyManager<RailManager>.Current.GetAsset(this.TrackAsset.AssetId, rotation2, railType3, false).Joints[1];
                            }
                            else
                            {
                                bool flag6 = virtualTrack.Type == RailPathfinder.SlopeOut;
                                if (flag6)
                                {
                                    result = LazyManager<RailManager>.Current.GetAsset(this.TrackAsset.AssetId, rotation, railType4, false).Joints[0];
                                }
                                else
                                {
                                    bool flag7 = virtualTrack.Type == RailPathfinder.SlopeOutRotated;
                                    if (flag7)
                                    {
                                        result = LazyManager<RailManager>.Current.GetAsset(this.TrackAsset.AssetId, rotation2, railType4, false).Joints[1];
                                    }
                                    else
                                    {
                                        bool flag8 = virtualTrack.Type == RailPathfinder.SlopeInOut;
                                        if (flag8)
                                        {
                                            result = LazyManager<RailManager>.Current.GetAsset(this.TrackAsset.AssetId, rotation, railType5, false).Joints[0];
                                        }
                                        else
                                        {
                                            bool flag9 = virtualTrack.Type == RailPathfinder.SlopeInOutRotated;
                                            if (!flag9)
                                            {
                                                throw new ArgumentException();
                                            }
                                            result = LazyManager<RailManager>.Current.GetAsset(this.TrackAsset.AssetId, rotation2, railType5, false).Joints[1];
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return result;
        }
        /// <summary>
        /// Intersects the mouse ray with a horizontal plane one unit above the voxel under the
        /// cursor and rounds the hit, so the origin snaps to whole coordinates.
        /// </summary>
        protected override Vector3 PickOrigin()
        {
            Ray ray = CameraController.Current.Camera.ScreenPointToRay(Input.mousePosition);
            float num;
            new Plane(Vector3.up, (Vector3)VoxelRaycaster.GetVoxelPosition() + Vector3.up).Raycast(ray, out num);
            return ray.GetPoint(num).Round();
        }
        /// <summary>
        /// Uses the same plane as PickOrigin but leaves the hit unrounded, so the target keeps
        /// fractional offsets for Decompose.
        /// </summary>
        protected override Vector3 PickTarget()
        {
            Ray ray = CameraController.Current.Camera.ScreenPointToRay(Input.mousePosition);
            float distance;
            new Plane(Vector3.up, (Vector3)VoxelRaycaster.GetVoxelPosition() + Vector3.up).Raycast(ray, out distance);
            return ray.GetPoint(distance);
        }
        /// <summary>
        /// Clockwise subtracts one step and counterclockwise adds one; adding 8 keeps the sum
        /// non-negative before the modulo, so 0 turned clockwise gives (0 + 8 - 1) % 8 = 7.
        /// </summary>
        private Direction8 RotateDirection(Direction8 direction, bool clockwise)
        {
            return (Direction8)(((int)direction + 8 + (clockwise ? -1 : 1)) % 8);
        }
        /// <summary>
        /// Builds the path in at most 16 iterations that alternate: even iterations lay one turn
        /// piece toward the target, and odd iterations lay a straight run. Append advances origin
        /// and direction by reference, so each Decompose measures what remains from the end of the
        /// pieces already laid.
        /// </summary>
        protected override void Resolve(TrackBuilderToolMode mode, List<VirtualTrack> virtualTracks, Vector3 origin, Direction8 direction, Vector3 target, bool canTurn)
        {
            bool? value = null;
            bool turned = false;
            int num = 0;
            while (num < 16)
            {
                bool diagonal = this.GetDiagonal(direction);
                TrackBuilderTool<Rail, RailBridge, RailTunnel, Direction8>.Decomposition decomposition = base.Decompose(origin, direction, target);
                // The loop ends with a final straight run when turning is disabled, or when the
                // target is ahead and less than 1.5 units to the side on a straight heading, or 3
                // units (2 × 1.5) on a diagonal one.
                bool flag = !canTurn || (decomposition.Right < (float)((!diagonal) ? 1 : 2) * 1.5f && decomposition.Forward > 0f);
                bool flag2 = flag;
                if (flag2)
                {
                    // On diagonals ForwardInt is halved by integer division before appending; a
                    // forward distance of 7 gives 3.
                    this.Append(mode, virtualTracks, ref origin, ref direction, decomposition.ForwardInt / (diagonal ? 2 : 1));
                    break;
                }
                bool flag3 = num % 2 == 0;
                if (flag3)
                {
                    // A path that starts diagonal skips the first turn, so its first pieces come
                    // from the straight run of the next iteration.
                    bool flag4 = num == 0 && diagonal;
                    if (!flag4)
                    {
                        bool flag5 = turned;
                        // turned latches true once a turn bends the other way from the previous
                        // turn, and it never resets within the loop.
                        bool flag6 = value != null && value.Value != decomposition.Clockwise;
                        turned = (flag5 || flag6);
                        value = decomposition.Clockwise;
                        BuildingRotation rotation = this.GetRotation(direction);
                        bool flag7 = diagonal;
                        if (flag7)
                        {
                            // Diagonal turns use the heading rotation plus 270 when clockwise or
                            // plus 180 when not. The XOR below picks the turn type: a straight
                            // heading turning clockwise gets TurnRight, and a diagonal heading
                            // turning clockwise gets TurnLeft.
                            rotation = rotation.Add(value.Value ? BuildingRotation.Rotate270 : BuildingRotation.Rotate180);
                        }
                        RailType railType = diagonal ^ value.Value ? RailType.TurnRight : RailType.TurnLeft;
                        int extraHeight = diagonal ? 1 : 0;
                        this.Append(mode, virtualTracks, ref origin, ref direction, LazyManager<RailManager>.Current.GetAsset(this.TrackAsset.AssetId, rotation, railType, false), extraHeight, false);
                        // When the target lies ahead and forward plus right is below 4 on a
                        // straight heading or 6 on a diagonal one, resolution stops right after
                        // this turn.
                        bool flag8 = decomposition.Forward > 0f;
                        if (flag8)
                        {
                            bool flag9 = decomposition.Forward + decomposition.Right < (float)((!diagonal) ? 4 : 6);
                            if (flag9)
                            {
                                return;
                            }
                        }
                    }
                }
                else
                {
                    // Measures the target against the heading rotated one step toward the last
                    // turn side and lays min(right, forward) pieces. Unless the path has turned
                    // both ways or the two offsets are equal, the run is shortened by 2 on
                    // straight or 1 on diagonal to leave room for the next turn. For example,
                    // right 5 and forward 3 on a straight heading give 3 - 2 = 1 piece. In the
                    // unshortened cases the loop ends after this run.
                    TrackBuilderTool<Rail, RailBridge, RailTunnel, Direction8>.Decomposition decomposition2 = base.Decompose(origin, this.RotateDirection(direction, decomposition.Clockwise), target);
                    int rightInt = decomposition2.RightInt;
                    int forwardInt = decomposition2.ForwardInt;
                    int num2 = Mathf.Min(rightInt, forwardInt);
                    bool flag10 = turned || rightInt == forwardInt;
                    if (!flag10)
                    {
                        num2 -= (diagonal ? 1 : 2);
                    }
                    this.Append(mode, virtualTracks, ref origin, ref direction, num2);
                    bool flag11 = flag10;
                    if (flag11)
                    {
                        break;
                    }
                }
                num++;
            }
        }

        /// <summary>
        /// Carries the electrification mode next to the base settings; the ToolSettings cast and
        /// the initialization check in SetupHotkeyUI both work on this instance.
        /// </summary>
        protected class RailBuilderToolSettings : TrackBuilderTool<Rail, RailBridge, RailTunnel, Direction8>.TrackBuilderToolSettings
        {
            public RailElectrificationMode ElectrificationMode { get; set; }
        }
    }
}
