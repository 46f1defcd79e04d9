/*
 * Lets the player drag a run of track from an origin, either an existing track or a ground point,
 * to the mouse target. It previews the run as tinted ghost tracks with terrain flattening, bridge
 * and tunnel buildings, then builds it on click. OnUpdate runs each frame: it handles hotkeys,
 * picks or follows the origin, and takes a State snapshot so CreateGhosts runs again only when the
 * inputs change or the mouse is pressed. CreateGhosts gets virtual tracks from the subclass's
 * Resolve, places ghost tracks and records planned column heights in _positionToHeight. It then
 * drops duplicate and already-built ghosts and adds bridge, tunnel and flatten previews;
 * BuildGhosts commits all of it. Activate must run before OnUpdate, because it creates the
 * selection, the settings and the hotkeys that the property setters write to.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using QuateRel;
using QuateRel.Audio;
using QuateRel.Buildings;
using QuateRel.Cities;
using QuateRel.Game;
using QuateRel.Game.UI;
using QuateRel.Localization;
using QuateRel.Researches;
using QuateRel.Tools.Remover;
using QuateRel.Tracks;
using QuateRel.UI;

namespace QuateRel.Tools.TrackBuilder
{
    /// <summary>
    /// Abstract base over the track, bridge and tunnel types and a subclass-chosen direction type;
    /// subclasses supply geometry, pathing and building creation through the abstract members at
    /// the end of the class.
    /// </summary>
    public abstract class TrackBuilderTool<TTrack, TTrackBridge, TTrackTunnel, TDirection> : ITool where TTrack : Track where TTrackBridge : TrackBridge where TTrackTunnel : TrackTunnel
    {
        /// <summary>
        /// Screen-space distance in pixels (Input.mousePosition units); until the mouse moves more
        /// than this from where the origin was picked, HasTarget reports no target.
        /// </summary>
        private const int OriginMousePositionThreshold = 10;

        /// <summary>
        /// Created once in the constructor by the subclass; the straight-run Append asks it for a
        /// height profile between two levels.
        /// </summary>
        private readonly VirtualTrackPathfinder _pathfinder;

        private HotkeyPanelItem _bridgeAssetHotkey;
        private HotkeyPanelItem _bridgeModeHotkey;
        /// <summary>
        /// Set by AddBridge when a pier is taller than the bridge asset's MaxHeight; Validate uses
        /// it only to choose which error text to show.
        /// </summary>
        private bool _bridgeTooHigh;
        private readonly List<TTrackBridge> _bridgeAssets = new();

        /// <summary>
        /// Cleared by Cleanup, set true by CreateGhosts once there is at least one virtual track,
        /// then ANDed with each placement, bridge, tunnel and flatten check.
        /// </summary>
        private bool _canBuild;
        /// <summary>
        /// Null means CursorHeight falls back to GetDefaultCursorHeight; the Mode setter and
        /// ResetOrigin clear it.
        /// </summary>
        private int? _cursorHeight;
        private HotkeyPanelItem _cursorHeightHotkey;
        /// <summary>
        /// One unit above the end joint of the last virtual track, where hints and build sounds are
        /// placed.
        /// </summary>
        private UnityEngine.Vector3 _hintPosition;
        /// <summary>
        /// Flatten targets gathered from _positionToHeight; applied as a preview in CreateGhosts
        /// and for real in BuildGhosts.
        /// </summary>
        private readonly List<Xyz> _heights = new();
        /// <summary>
        /// Sum of GetMaxCurveLength over the placed ghosts, shown as the distance in the hint.
        /// </summary>
        private float _length;
        private TrackBuilderToolMode _mode;

        private TTrack _originTrack;
        private UnityEngine.Vector3 _origin;
        /// <summary>
        /// Height used for the segment just built in bridge or tunnel mode; a nonzero value makes
        /// GetDefaultCursorHeight return 0, so the next segment stays level with it.
        /// </summary>
        private int? _originCursorHeight;
        /// <summary>
        /// Screen position at the moment an origin was picked; cleared once the mouse moves past
        /// OriginMousePositionThreshold.
        /// </summary>
        private UnityEngine.Vector3? _originMousePosition;
        private bool _originPicked;
        /// <summary>
        /// Child building to the bridge or tunnel building it belongs to; Parent is assigned from
        /// this only in BuildGhosts, after every building exists.
        /// </summary>
        private readonly Dictionary<Building, Building> _parents = new();
        /// <summary>
        /// Planned terrain height per column for the current preview; GetHeight prefers it over the
        /// world, so later checks see the terrain as it will be.
        /// </summary>
        private readonly Dictionary<Xz, int> _positionToHeight = new();
        /// <summary>
        /// Keeps the order in which columns were first written, which sets the order of flatten
        /// checks, prices and _heights.
        /// </summary>
        private readonly List<Xz> _positionToHeightKeys = new();
        private readonly PriceCounter _priceCounter = new();
        private OuterAreaSelection _selection;
        /// <summary>
        /// Ghost footprints grown by one column on every side; this is the area tinted by the
        /// selection.
        /// </summary>
        private readonly UniqueList<Xz> _selectionArea = new();
        /// <summary>
        /// Inputs the current ghosts were made from; null compares unequal to any snapshot and
        /// forces a rebuild.
        /// </summary>
        private State? _state;
        /// <summary>
        /// The collections from here to _tempPositionToTracks are scratch space for one
        /// CreateGhosts call and are cleared in its finally block.
        /// </summary>
        private readonly UniqueList<Xz> _tempSelectionArea = new();
        /// <summary>
        /// Kept index-aligned with the ghost order, with default entries for non-bridge tracks, so
        /// CreateBridgeGhosts can find consecutive runs.
        /// </summary>
        private readonly List<TTrack> _tempBridgeTracks = new();
        private readonly HashSet<TTrack> _tempBridgeTracksHashSet = new();
        private readonly List<TTrack> _tempTracksToBuild = new();
        private readonly HashSet<TTrack> _tempTracksToBuildHashSet = new();
        private readonly List<TTrack> _tempTracksToRemove = new();
        private readonly List<TTrack> _tempTunnelTracks = new();
        private readonly HashSet<TTrack> _tempTunnelTracksHashSet = new();
        private readonly List<VirtualTrack> _tempVirtualTracks = new();
        /// <summary>
        /// Ghosts accepted so far, keyed by position, so IsDuplicate only compares tracks in the
        /// same cell.
        /// </summary>
        private readonly MultivalueDictionary<Xyz, TTrack> _tempPositionToTracks = new();
        private HotkeyPanelItem _tunnelAssetHotkey;
        private HotkeyPanelItem _tunnelModeHotkey;
        private readonly List<TTrackTunnel> _tunnelAssets = new();
        /// <summary>
        /// Last Validate result; tints are reapplied only when it changes, and Cleanup resets it to
        /// null so fresh ghosts get tinted.
        /// </summary>
        private bool? _valid;

        /// <summary>
        /// Existing world tracks that match a ghost exactly; they are tinted rather than rebuilt.
        /// </summary>
        protected List<TTrack> AlreadyBuiltTracks { get; } = new();
        protected List<TTrackBridge> BridgesToBuild { get; } = new();
        protected List<TTrack> TracksToBuild { get; } = new();
        /// <summary>
        /// Existing tracks that the subclass's Rebuild chose to replace; hidden during preview and
        /// removed in BuildGhosts.
        /// </summary>
        protected UniqueList<TTrack> TracksToRemove { get; } = new();
        protected List<TTrackTunnel> TunnelsToBuild { get; } = new();

        /// <summary>
        /// CreatePathfinder is called from the base constructor, so the subclass override runs
        /// before the subclass constructor body. ToolSettings is still null here, so
        /// InitializeAssets only fills the asset lists.
        /// </summary>
        public TrackBuilderTool(TTrack asset)
        {
            _pathfinder = CreatePathfinder();

            TrackAsset = asset;

            InitializeAssets();
        }

        /// <summary>
        /// Stored in ToolSettings, so it is only usable after Activate; the setter also needs the
        /// hotkeys made by SetupHotkeyUI to update their caption.
        /// </summary>
        public TTrackBridge BridgeAsset
        {
            get => ToolSettings.BridgeAsset;
            set
            {
                ToolSettings.BridgeAsset = value;
                _bridgeAssetHotkey.SetCaption(TrackBuilderToolHelper.GetAssetDisplayName(value));
            }
        }
        public ImmutableList<TTrackBridge> BridgeAssets => _bridgeAssets.ToImmutableList();

        /// <summary>
        /// Cursor height only matters in bridge or tunnel mode.
        /// </summary>
        public bool CanGetCursorHeight => Mode == TrackBuilderToolMode.Bridge || Mode == TrackBuilderToolMode.Tunnel;

        /// <summary>
        /// Height can only be adjusted once an origin has been clicked.
        /// </summary>
        public bool CanSetCursorHeight => _originPicked;

        /// <summary>
        /// Setter clamps to the mode's range: Bridge allows 0 to 64, Tunnel -64 to 0, Default only
        /// 0. For example, setting -70 in tunnel mode stores -64.
        /// </summary>
        public int CursorHeight
        {
            get => _cursorHeight ?? GetDefaultCursorHeight();
            set
            {
                _cursorHeight = Mathf.Clamp(value, MinCursorHeight, MaxCursorHeight);
                _cursorHeightHotkey.SetCaption(string.Format(S.TrackBuilderToolCursorHeight.ToUpper(), _cursorHeight));
            }
        }

        public int MaxCursorHeight => Mode != TrackBuilderToolMode.Bridge
            ? 0
            : 64;

        public int MinCursorHeight => Mode != TrackBuilderToolMode.Tunnel
            ? 0
            : -64;

        /// <summary>
        /// Each mode caption names what its key switches to, so in Bridge mode the bridge key reads
        /// as Default. Clearing both heights makes CursorHeight use the new mode's default again.
        /// </summary>
        public TrackBuilderToolMode Mode
        {
            get => _mode;
            set
            {
                _mode = value;
                _bridgeModeHotkey.SetCaption(_mode == TrackBuilderToolMode.Bridge
                    ? S.TrackBuilderToolModeDefault
                    : S.TrackBuilderToolModeBridge);
                _tunnelModeHotkey.SetCaption(_mode == TrackBuilderToolMode.Tunnel
                    ? S.TrackBuilderToolModeDefault
                    : S.TrackBuilderToolModeTunnel);
                _cursorHeight = null;
                _originCursorHeight = null;
            }
        }

        /// <summary>
        /// OnUpdate does nothing while this is null.
        /// </summary>
        public TTrack TrackAsset { get; private set; }

        public TTrackTunnel TunnelAsset
        {
            get => ToolSettings.TunnelAsset;
            set
            {
                ToolSettings.TunnelAsset = value;
                _tunnelAssetHotkey.SetCaption(TrackBuilderToolHelper.GetAssetDisplayName(value));
            }
        }
        public ImmutableList<TTrackTunnel> TunnelAssets => _tunnelAssets.ToImmutableList();

        protected TTrack OriginTrack => _originTrack;
        protected TrackBuilderToolSettings ToolSettings { get; private set; }
        /// <summary>
        /// True only inside Activate, after fresh settings were created, so that SetupHotkeyUI
        /// picks the first unlocked assets.
        /// </summary>
        protected bool ToolSettingsRequiresInitialization { get; private set; }

        /// <summary>
        /// Settings are looked up by GetToolSettingsKey, which defaults to the runtime type, so
        /// each tool subclass keeps its own asset choices between activations. They must be
        /// assigned before SetupHotkeyUI, whose asset setters write into them.
        /// </summary>
        public void Activate()
        {
            _selection = new OuterAreaSelection();

            var key = GetToolSettingsKey();
            ToolSettings = ToolSettingsManager.Current.GetOrDefault<TrackBuilderToolSettings>(key);
            if (ToolSettings == null)
            {
                ToolSettings = CreateToolSettings();
                ToolSettingsRequiresInitialization = true;
                ToolSettingsManager.Current.Set(key, ToolSettings);
            }

            WorldGridManager.Current.IsActive = true;
            
            SetupHotkeyUI();
            ToolSettingsRequiresInitialization = false;

            // Refreshes the asset lists whenever research changes; Deactivate removes the handler.
            ResearchManager.Current.Changed += InitializeAssets;
        }

        /// <summary>
        /// A soft deactivation while an origin is picked only cancels the current drag and returns
        /// false, keeping the selection, hotkeys and research handler. Otherwise everything set up
        /// by Activate is torn down and true is returned.
        /// </summary>
        public bool Deactivate(bool soft)
        {
            bool isOriginPicked = _originPicked;

            RemoveGhosts();
            ResetOrigin();
            // Resetting Mode also clears the cursor heights and resets the mode captions.
            Mode = TrackBuilderToolMode.Default;

            if (soft && isOriginPicked)
            {
                return false;
            }

            _selection.Destroy();
            _selection = null;

            WorldGridManager.Current.IsActive = false;

            HotkeyPanel.Current.Clear();

            ResearchManager.Current.Changed -= InitializeAssets;

            return true;
        }

        /// <summary>
        /// Returns true only when there is no TrackAsset; otherwise false. Each handled hotkey
        /// returns at once, so at most one hotkey acts per frame and the rest of the frame is
        /// skipped.
        /// </summary>
        public virtual bool OnUpdate()
        {
            if (TrackAsset == null)
            {
                return true;
            }

            // Toggles Default/Bridge; the condition needs at least one unlocked bridge asset and
            // excludes Tunnel mode.
            if (ToolHelper.IsHotkeyActive(_bridgeModeHotkey, _bridgeAssets.Count > 0 && (Mode == TrackBuilderToolMode.Default || Mode == TrackBuilderToolMode.Bridge)) && ToolHelper.IsHotkeyDown(Manager<Settings>.Current.BridgeModeKey))
            {
                Mode = Mode == TrackBuilderToolMode.Bridge
                    ? TrackBuilderToolMode.Default
                    : TrackBuilderToolMode.Bridge;
                return false;
            }

            if (ToolHelper.IsHotkeyActive(_tunnelModeHotkey, _tunnelAssets.Count > 0 && (Mode == TrackBuilderToolMode.Default || Mode == TrackBuilderToolMode.Tunnel)) && ToolHelper.IsHotkeyDown(Manager<Settings>.Current.TunnelModeKey))
            {
                Mode = Mode == TrackBuilderToolMode.Tunnel
                    ? TrackBuilderToolMode.Default
                    : TrackBuilderToolMode.Tunnel;
                return false;
            }

            // Cycling is only offered in Bridge mode with more than one bridge asset to choose
            // from.
            if (ToolHelper.IsHotkeyActive(_bridgeAssetHotkey, Mode == TrackBuilderToolMode.Bridge && _bridgeAssets.Count > 1) && ToolHelper.IsHotkeyDown(Manager<Settings>.Current.BridgeAssetKey))
            {
                BridgeAsset = _bridgeAssets.Next(BridgeAsset);
                return false;
            }

            if (ToolHelper.IsHotkeyActive(_tunnelAssetHotkey, Mode == TrackBuilderToolMode.Tunnel && _tunnelAssets.Count > 1) && ToolHelper.IsHotkeyDown(Manager<Settings>.Current.TunnelAssetKey))
            {
                TunnelAsset = _tunnelAssets.Next(TunnelAsset);
                return false;
            }

            // Height keys only work after an origin is picked, in bridge or tunnel mode; the
            // setter clamps the result.
            if (ToolHelper.IsHotkeyActive(_cursorHeightHotkey, CanGetCursorHeight && CanSetCursorHeight))
            {
                if (ToolHelper.IsHotkeyDown(Manager<Settings>.Current.IncreaseCursorHeightKey))
                {
                    CursorHeight++;
                    return false;
                }

                if (ToolHelper.IsHotkeyDown(Manager<Settings>.Current.DecreaseCursorHeightKey))
                {
                    CursorHeight--;
                    return false;
                }
            }

            var cursor = Cursors.Pointer;
            // Once the mouse has moved far enough after a pick, the target is allowed (see
            // HasTarget).
            if (_originMousePosition.HasValue && UnityEngine.Vector3.Distance(_originMousePosition.Value, Input.mousePosition) > OriginMousePositionThreshold)
            {
                _originMousePosition = null;
            }

            if (_originPicked)
            {
                // No target while the mouse is still near the pick point or over the origin
                // track's collider; in that case the ghosts are cleared.
                if (HasTarget())
                {
                    var target = PickTarget();

                    TDirection direction;
                    UnityEngine.Vector3 origin;
                    if (_originTrack != null)
                    {
                        // Joint fallback order, each facing the target most: an open connectable
                        // joint, then any non-connectable joint, then any joint at all.
                        var originTrackJoint = PickJoint(_origin, target, true, false) ?? PickJoint(_origin, target, false, null) ?? PickJoint(_origin, target, null, null);
                        direction = GetDirection(originTrackJoint.Direction);
                        origin = originTrackJoint.Position;
                    }
                    else
                    {
                        // Free origin: the direction is snapped from the vector to the target, and
                        // the start is moved back half a cursor along it. For example, with half
                        // size 1 and forward (1, 0), origin x drops by 1.
                        direction = GetDirection((target - _origin).normalized);
                        origin = _origin - (UnityEngine.Vector3)(Xyz)GetForward(direction) * GetHalfCursorSize();
                    }

                    // Holding Shift forbids turns, and bridge and tunnel runs never turn.
                    bool canTurn = !InputHelper.Shift;
                    // The subclass may replace the chosen mode per direction; the effective mode
                    // is used for ghosts and compared with Mode after a build.
                    var mode = GetMode(Mode, direction);
                    if (mode == TrackBuilderToolMode.Bridge || mode == TrackBuilderToolMode.Tunnel)
                    {
                        canTurn = false;
                    }

                    // Snapshot of every input that affects the ghosts; asset ids of 0 stand for no
                    // bridge or tunnel asset.
                    var state = new State
                    {
                        Mode = mode,
                        TrackAssetId = TrackAsset.AssetId,
                        BridgeAssetId = BridgeAsset != null
                            ? BridgeAsset.AssetId
                            : 0,
                        TunnelAssetId = TunnelAsset != null
                            ? TunnelAsset.AssetId
                            : 0,
                        Origin = origin,
                        Target = target,
                        CanTurn = canTurn,
                        CursorHeight = CursorHeight
                    };

                    // Rebuilding on a click as well makes the build use ghosts created in this
                    // very frame.
                    if (!state.Equals(_state) || InputHelper.WorldMouseDown)
                    {
                        CreateGhosts(mode, origin, direction, target, canTurn);
                        _state = state;
                    }

                    // With nothing to build, reuse or remove, TryReset clears any ghosts and keeps
                    // the origin highlighted.
                    if (TracksToBuild.Count > 0 || AlreadyBuiltTracks.Count > 0 || TracksToRemove.Count > 0)
                    {
                        // Validate also shows the hint, so it runs every frame, not only when
                        // validity changes.
                        bool isValid = Validate(_priceCounter.Value, _hintPosition);
                        if (!isValid)
                        {
                            cursor = Cursors.Blocked;
                        }

                        // Tints are applied only when validity flips or after new ghosts reset
                        // _valid to null.
                        if (_valid != isValid)
                        {
                            _valid = isValid;

                            var color = isValid ? GameColors.BuildAllowedTintColor : GameColors.BuildBlockedTintColor;

                            if (_originTrack != null)
                            {
                                _originTrack.SetTint(color);
                            }

                            foreach (var trackToBuild in TracksToBuild)
                            {
                                trackToBuild.SetTint(color);
                            }

                            foreach (var bridgeToBuild in BridgesToBuild)
                            {
                                bridgeToBuild.SetTint(color);
                            }

                            foreach (var tunnelToBuild in TunnelsToBuild)
                            {
                                tunnelToBuild.SetTint(color);
                            }

                            // Existing matching tracks get their own tint when valid and the
                            // blocked tint otherwise.
                            var colorAlreadyBuild = isValid ? GameColors.AlreadyBuildTintColor : GameColors.BuildBlockedTintColor;
                            foreach (var trackAlreadyBuilt in AlreadyBuiltTracks)
                            {
                                if (trackAlreadyBuilt != null)
                                {
                                    trackAlreadyBuilt.SetTint(colorAlreadyBuild);
                                }
                            }

                            _selection.SelectArea(_selectionArea, isValid ? GameColors.BuildAllowedSelectionColor : GameColors.BuildBlockedSelectionColor);
                        }

                        if (InputHelper.WorldMouseDown)
                        {
                            // Execute gets validity, price, budget item, position and both sounds;
                            // the commit below runs only when it returns true.
                            if (ToolHelper.Execute(isValid, _priceCounter.Value, BudgetItem.Buildings, _hintPosition, R.Audio.Build, R.Audio.BuildBlocked))
                            {
                                // Read now, because ResetOrigin clears _cursorHeight.
                                var cursorHeight = CursorHeight;

                                // Must be read before BuildGhosts, whose Cleanup empties
                                // TracksToBuild.
                                var originTrack = GetOriginTrack();

                                BuildGhosts();
                                ResetOrigin();

                                // Chains the next segment from the last built track if it still
                                // has an open connectable joint; setting the mouse position keeps
                                // the new origin from taking a target until the mouse moves.
                                if (originTrack != null && CanContinue(originTrack))
                                {
                                    SetOrigin(originTrack);

                                    _originMousePosition = Input.mousePosition;
                                    _originPicked = true;
                                }

                                if (mode == TrackBuilderToolMode.Bridge || mode == TrackBuilderToolMode.Tunnel)
                                {
                                    // Returns to Default when the run was at height 0 and ends on
                                    // the terrain, or when GetMode overrode the mode. Otherwise
                                    // the height is remembered so the next segment's default is 0
                                    // and the run stays elevated.
                                    if ((cursorHeight == 0 && (originTrack != null && IsOnSurface(originTrack))) || mode != Mode)
                                    {
                                        Mode = TrackBuilderToolMode.Default;
                                    }
                                    else
                                    {
                                        _originCursorHeight = cursorHeight;
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        TryReset();
                    }
                }
                else
                {
                    TryReset();
                }
            }
            else
            {
                // Before a click, the origin follows the hovered track each frame, or PickOrigin's
                // ground point when none is hovered; the click locks it.
                SetOrigin(ObjectRaycaster.Get<TTrack>());
                if (InputHelper.WorldMouseDown)
                {
                    Manager<SoundManager>.Current.PlayOnce(R.Audio.BuildSmall);

                    _originMousePosition = Input.mousePosition;

                    _originPicked = true;
                }
            }

            // The cursor is left alone while the pointer is over UI.
            if (!InputHelper.OverUI)
            {
                CursorManager.Current.SetCursor(cursor);
            }

            return false;
        }

        /// <summary>
        /// GetAlreadyBuiltTrack calls this in both argument orders, so an override that is not
        /// symmetric must hold both ways to match.
        /// </summary>
        protected virtual bool AlreadyBuilt(TTrack trackToBuild, TTrack track) =>
            trackToBuild.AssetId == track.AssetId && trackToBuild.Rotation == track.Rotation && trackToBuild.Position == track.Position;

        /// <summary>
        /// Places the given track so its joint sits at origin, then moves origin by the offset from
        /// that joint to its NextJoint and takes the direction from that next joint. For example,
        /// joint local (0,0,0) and next (0,0,2) move origin by +2 along z.
        /// </summary>
        protected void Append(TrackBuilderToolMode mode, List<VirtualTrack> virtualTracks, ref UnityEngine.Vector3 origin, ref TDirection direction, TTrack track, int jointIndex, bool isFlipped = false)
        {
            var trackJoint = track.Joints[jointIndex];

            virtualTracks.Add(new VirtualTrack
            {
                Joint = trackJoint,
                Position = Xyz.Round(origin - trackJoint.LocalPosition),
                IsFlipped = isFlipped
            });

            var nextJoint = trackJoint.NextJoint;
            origin += nextJoint.LocalPosition - trackJoint.LocalPosition;
            direction = GetDirection(nextJoint.Direction);
        }

        /// <summary>
        /// Appends a straight run of length elementary steps. Terrain height is sampled under each
        /// step, and the pathfinder returns nodes that climb from the origin level to the target
        /// level. Each node after the first becomes one virtual track.
        /// </summary>
        protected void Append(TrackBuilderToolMode mode, List<VirtualTrack> virtualTracks, ref UnityEngine.Vector3 origin, ref TDirection direction, int length)
        {
            if (length <= 0)
            {
                return;
            }

            using var heights = PooledList<int>.Take();
            
            var trackJoint = GetElementaryTrackJoint(direction);

            // Surface level under the origin, using the convention that a track at Y sits on
            // ground at Y - 1; for example origin.y 5.0 gives 4.
            var initialHeight = Mathf.FloorToInt(origin.y) - 1;
            using (var xzPositions = trackJoint.Track.TakeXzPositions(default))
            {
                var originUnits = origin;
                for (var i = 0; i < length; i++)
                {
                    // Each step's height is the highest terrain under the elementary track's
                    // footprint, starting from -32.
                    var height = -32;

                    var position = (Xz)Xyz.Round(originUnits - trackJoint.LocalPosition);
                    for (var j = 0; j < xzPositions.Count; j++)
                    {
                        height = Mathf.Max(height, WorldManager.Current.GetHeight(position + xzPositions[j]));
                    }

                    heights.Add(height);
                    originUnits += trackJoint.NextJoint.LocalPosition - trackJoint.LocalPosition;
                }
            }

            var targetHeight = heights[heights.Count - 1];
            // Bridge and tunnel runs ignore the terrain: every sample becomes the origin level,
            // and the target is the last terrain height plus CursorHeight.
            if (mode == TrackBuilderToolMode.Bridge || mode == TrackBuilderToolMode.Tunnel)
            {
                targetHeight += CursorHeight;
                for (int i = 0; i < heights.Count; i++)
                {
                    heights[i] = initialHeight;
                }
            }

            using var nodes = PooledList<Node>.Take();
            if (_pathfinder.FindImmediately(heights, _pathfinder.DefaultNodeType, initialHeight, targetHeight, nodes))
            {
                TrackJoint trackJointToFlip = null;
                // Node 0 is skipped and tracks are laid from the origin onward; origin and
                // direction are written back only if at least one track was added.
                var originForward = origin;
                for (var i = 1; i < nodes.Count; i++)
                {
                    var node = nodes[i];
                    var virtualTrackJoint = GetTrackJoint(direction, node);
                    virtualTracks.Add(new VirtualTrack
                    {
                        Joint = virtualTrackJoint,
                        Position = Xyz.Round(originForward - virtualTrackJoint.LocalPosition),
                        IsFlipped = GetIsFlipped(node)
                    });
                    trackJointToFlip = virtualTrackJoint.NextJoint;
                    originForward += virtualTrackJoint.NextJoint.LocalPosition - virtualTrackJoint.LocalPosition;
                }

                if (trackJointToFlip != null)
                {
                    origin = originForward;
                    direction = GetDirection(trackJointToFlip.Direction);
                }
            }
        }

        /// <summary>
        /// By default, only plants may be overlapped by a ghost track.
        /// </summary>
        protected virtual bool CanBuildOver(TTrack ghost, Building building) => building is Plant;

        /// <summary>
        /// True when the track still has a connectable joint that is not connected, so building can
        /// continue from it.
        /// </summary>
        protected virtual bool CanContinue(TTrack originTrack)
        {
            var virtualTrackJoints = originTrack.Joints;
            for (int i = 0; i < virtualTrackJoints.Count; i++)
            {
                var virtualTrackJoint = virtualTrackJoints[i];
                if (virtualTrackJoint.Connectable && !virtualTrackJoint.IsConnected)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// True when every column under the virtual track has a planned or world height exactly one
        /// below its Y, so the track rests flush on the terrain.
        /// </summary>
        protected bool CheckHeight(VirtualTrack virtualTrack)
        {
            using (var positions = virtualTrack.Joint.Track.TakeXzPositions((Xz)virtualTrack.Position))
            {
                foreach (var position in positions)
                {
                    if (GetHeight(position) != virtualTrack.Position.Y - 1)
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        protected virtual TrackBuilderToolSettings CreateToolSettings() => new TrackBuilderToolSettings();

        /// <summary>
        /// Splits the horizontal offset to the target into distance along the direction and across
        /// it. The right axis is Cross(up, forward), so forward +z gives right +x. Right and
        /// RightInt are absolute, with the side kept in Clockwise. For example, forward +z and
        /// offset (-2.6, 0, 4) give Forward 4, Right 2.6, RightInt 3 and Clockwise false.
        /// </summary>
        protected Decomposition Decompose(UnityEngine.Vector3 origin, TDirection direction, UnityEngine.Vector3 target)
        {
            var vector = (target - origin).WithY(0f, true);

            var forwardDir = (UnityEngine.Vector3)(Xyz)GetForward(direction);
            var strafeDir = (UnityEngine.Vector3)Xyz.Round(UnityEngine.Vector3.Cross(UnityEngine.Vector3.up, forwardDir));

            float forward = UnityEngine.Vector3.Dot(vector, forwardDir);
            float right = UnityEngine.Vector3.Dot(vector, strafeDir);

            bool clockwise = right >= 0;

            int forwardInt = Mathf.RoundToInt(forward);
            int rightInt = Mathf.RoundToInt(right);

            right = Mathf.Abs(right);
            rightInt = Mathf.Abs(rightInt);

            return new Decomposition
            {
                Forward = forward,
                Right = right,
                ForwardInt = forwardInt,
                RightInt = rightInt,
                Clockwise = clockwise
            };
        }

        protected virtual bool GetIsFlipped(Node virtualTrack) => false;

        protected virtual TrackBuilderToolMode GetMode(TrackBuilderToolMode mode, TDirection direction) => mode;

        protected virtual double GetPrice(Building building) => building.Price;

        /// <summary>
        /// Defaults to the runtime type, so each concrete tool stores separate settings.
        /// </summary>
        protected virtual object GetToolSettingsKey() => GetType();

        /// <summary>
        /// A bridge is needed when any column's planned height is below the track's base, or level
        /// with it over liquid.
        /// </summary>
        protected virtual bool IsBridge(TTrack trackToBuild)
        {
            var originHeight = trackToBuild.Position.Y - 1;

            using (var xzPositions = trackToBuild.TakeXzPositions())
            {
                foreach (var xzPosition in xzPositions)
                {
                    var height = GetHeight(xzPosition);
                    if (height < originHeight || (height == originHeight && WorldManager.Current.GetVoxel(new Xyz(xzPosition.X, height, xzPosition.Z)).IsLiquid))
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// A tunnel is needed when the world terrain at any column reaches the track's top (base
        /// plus height); planned heights are not consulted here.
        /// </summary>
        protected virtual bool IsTunnel(TTrack trackToBuild)
        {
            var originHeight = trackToBuild.Position.Y - 1 + trackToBuild.Size.Y;

            using (var xzPositions = trackToBuild.TakeXzPositions())
            {
                foreach (var xzPosition in xzPositions)
                {
                    if (WorldManager.Current.GetHeight(xzPosition) >= originHeight)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        protected virtual void OnGhostBuild(Building ghost)
        {
        }

        /// <summary>
        /// Hook called right after Rebuild, with the same lists.
        /// </summary>
        protected virtual void OnRebuilt(List<TTrack> tracksToBuild, List<TTrack> tracksToRemove)
        {
        }

        /// <summary>
        /// Called during CreateGhosts after the ghosts are placed; subclasses add existing tracks
        /// to replace to tracksToRemove, and those are then hidden and priced.
        /// </summary>
        protected virtual void Rebuild(List<TTrack> tracksToBuild, List<TTrack> tracksToRemove)
        {
        }

        /// <summary>
        /// Rows are added with empty captions; the Mode and asset setters below fill them in.
        /// CursorHeight = 0 leaves _cursorHeight at 0 rather than null, so the default height
        /// applies only after the next Mode change or ResetOrigin.
        /// </summary>
        protected virtual void SetupHotkeyUI()
        {
            _bridgeModeHotkey = HotkeyPanel.Current.Add(string.Empty).AddKey(Manager<Settings>.Current.BridgeModeKey);
            _tunnelModeHotkey = HotkeyPanel.Current.Add(string.Empty).AddKey(Manager<Settings>.Current.TunnelModeKey);
            _bridgeAssetHotkey = HotkeyPanel.Current.Add(string.Empty).AddKey(Manager<Settings>.Current.BridgeAssetKey);
            _tunnelAssetHotkey = HotkeyPanel.Current.Add(string.Empty).AddKey(Manager<Settings>.Current.TunnelAssetKey);
            _cursorHeightHotkey = HotkeyPanel.Current.Add(string.Empty).AddKey(Manager<Settings>.Current.DecreaseCursorHeightKey).AddKey(Manager<Settings>.Current.IncreaseCursorHeightKey);
            Mode = TrackBuilderToolMode.Default;

            // Fresh settings take the first unlocked bridge and tunnel assets, or none if none is
            // unlocked.
            if (ToolSettingsRequiresInitialization)
            {
                BridgeAsset = _bridgeAssets.Count > 0 ? _bridgeAssets[0] : default;
                TunnelAsset = _tunnelAssets.Count > 0 ? _tunnelAssets[0] : default;
            }
            else
            {
                // Assigns the settings back to themselves to refresh the asset hotkey captions. An
                // asset left unset before any was unlocked takes the first one now unlocked.
                TrackAsset = TrackAsset;
                BridgeAsset = BridgeAsset ?? (_bridgeAssets.Count > 0 ? _bridgeAssets[0] : default);
                TunnelAsset = TunnelAsset ?? (_tunnelAssets.Count > 0 ? _tunnelAssets[0] : default);
            }

            CursorHeight = 0;
        }

        /// <summary>
        /// Placement is checked before money, so a blocked run reports why it is blocked even when
        /// funds are short. On success the hint shows the price and the run length.
        /// </summary>
        protected virtual bool Validate(double price, UnityEngine.Vector3 hintPosition)
        {
            if (!_canBuild)
            {
                if (_bridgeTooHigh)
                {
                    ToolHintManager.Current.ShowError(hintPosition, price, S.TrackBuilderToolBridgeTooHigh);
                }
                else
                {
                    ToolHintManager.Current.ShowError(hintPosition, price, S.CanNotBuildHere);
                }

                return false;
            }

            if (!Company.Current.HasEnoughMoney(price))
            {
                ToolHintManager.Current.ShowError(hintPosition, price, S.NotEnoughMoney);
                return false;
            }

            ToolHintManager.Current.Show(hintPosition, price, ToolHelper.FormatDistance(_length));
            return true;
        }

        /// <summary>
        /// Consumes the bridge track at i and advances i by one. Adds a body on the track and, if
        /// requested, a pier under one edge row of it. Rotate0 uses the last z row, Rotate90 the
        /// last x column, and other rotations the track's first row.
        /// </summary>
        private TTrackBridge AddBridge(ref int i, bool withPier)
        {
            var trackToBuild = _tempBridgeTracks[i];

            var bridgeToBuild = CreateBridgeBody(trackToBuild);
            bridgeToBuild.SetRotation(trackToBuild.Rotation);
            bridgeToBuild.Place(trackToBuild.Position, true);
            BridgesToBuild.Add(bridgeToBuild);

            if (withPier)
            {
                int deltaX = 0;
                int deltaZ = 0;

                switch (trackToBuild.Rotation)
                {
                    case BuildingRotation.Rotate0:
                        deltaZ = trackToBuild.Size.Z - 1;
                        break;
                    case BuildingRotation.Rotate90:
                        deltaX = trackToBuild.Size.X - 1;
                        break;
                }
                var bridgePierPosition = trackToBuild.Position + new Xyz(deltaX, 0, deltaZ);
                var edgeFootprint = trackToBuild.Rotation.Is0Or180()
                    ? new Xz(trackToBuild.Size.X, 1)
                    : new Xz(1, trackToBuild.Size.Z);
                // Example: track at y 10, highest solid ground under the edge at y 6, so the base
                // height is 10 - 7 = 3. The pier is placed at y 7, and its columns are planned at
                // height 6.
                int bridgePierBaseHeight = GetPierBaseHeight(bridgePierPosition, edgeFootprint);
                int bridgePierHeight = bridgePierBaseHeight + GetPierExtraHeight(trackToBuild);
                // The subclass's extra height counts toward the skip decision and the MaxHeight
                // limit, but not toward the pier's placement depth.
                if (bridgePierHeight > 0 && !SkipBridgePier(trackToBuild, bridgePierHeight))
                {
                    var bridgePierToBuild = CreateBridgePier(trackToBuild, bridgePierBaseHeight);
                    bridgePierToBuild.SetRotation(trackToBuild.Rotation);
                    _parents.Add(bridgePierToBuild, bridgeToBuild);
                    bridgePierToBuild.Place(bridgePierPosition - new Xyz(0, bridgePierBaseHeight, 0), true);
                    BridgesToBuild.Add(bridgePierToBuild);
                    using (var positions = bridgePierToBuild.TakeXzPositions())
                    {
                        foreach (var position in positions)
                        {
                            // Raises planned height under the pier to the pier's base, keeping any
                            // higher value already planned.
                            ChangeHeight(position, bridgePierToBuild.Position.Y - 1, false, true);
                        }
                    }
                    if (bridgePierHeight > BridgeAsset.SharedData.MaxHeight)
                    {
                        _bridgeTooHigh = true;
                        _canBuild = false;
                    }
                }
            }

            _parents.Add(trackToBuild, bridgeToBuild);

            i++;

            return bridgeToBuild;
        }

        /// <summary>
        /// Places one span building across spanLength consecutive bridge tracks, parents each of
        /// them to it and advances i past them. For 180 and 270 rotations it moves back by
        /// spanLength - 1, so a span of 3 at Rotate180 starts 2 cells lower on z.
        /// </summary>
        private TTrackBridge AddBridgeSpan(ref int i, int spanLength)
        {
            var trackToBuild = _tempBridgeTracks[i];

            var deltaX = 0;
            var deltaZ = 0;

            switch (trackToBuild.Rotation)
            {
                case BuildingRotation.Rotate180:
                    deltaZ = 1 - spanLength;
                    break;
                case BuildingRotation.Rotate270:
                    deltaX = 1 - spanLength;
                    break;
            }

            var bridgeToBuild = CreateBridgeSpan(trackToBuild);
            bridgeToBuild.SetRotation(trackToBuild.Rotation);
            bridgeToBuild.Place(trackToBuild.Position + new Xyz(deltaX, 0, deltaZ), true);
            BridgesToBuild.Add(bridgeToBuild);

            for (int j = 0; j < spanLength; j++)
            {
                _parents.Add(_tempBridgeTracks[i], bridgeToBuild);
                i++;
            }

            return bridgeToBuild;
        }

        private void AddToTempSelectionArea(TTrack track)
        {
            using (var xzPositions = track.TakeXzPositions())
            {
                foreach (var xzPosition in xzPositions)
                {
                    _tempSelectionArea.Add(xzPosition);
                }
            }
        }

        /// <summary>
        /// Consumes the tunnel track at i and advances i. Planned height over the tunnel is
        /// overwritten to at least its top, so the terrain is kept or rebuilt above it even where
        /// CreateGhosts had lowered it.
        /// </summary>
        private TTrackTunnel AddTunnel(ref int i, TrackTunnelType type)
        {
            var trackToBuild = _tempTunnelTracks[i];
            var tunnelToBuild = CreateTunnel(trackToBuild, type);
            tunnelToBuild.SetRotation(trackToBuild.Rotation);
            tunnelToBuild.Place(trackToBuild.Position, true);
            TunnelsToBuild.Add(tunnelToBuild);

            var maxTunnelHeight = tunnelToBuild.Position.Y - 1 + tunnelToBuild.Size.Y;
            using (var xzPositions = tunnelToBuild.TakeXzPositions())
            {
                foreach (var xzPosition in xzPositions)
                {
                    ChangeHeight(xzPosition, Mathf.Max(WorldManager.Current.GetHeight(xzPosition), maxTunnelHeight), false, false);
                }
            }

            tunnelToBuild.MakeVoxelsTransparent(true);

            _parents.Add(trackToBuild, tunnelToBuild);

            i++;

            return tunnelToBuild;
        }

        /// <summary>
        /// Order matters. Replaced tracks go first to free their cells, then terrain is flattened
        /// for real, then ghosts are built. Parents are set only once every building exists.
        /// Cleanup then clears the lists without removing the now-built objects.
        /// </summary>
        private void BuildGhosts()
        {
            for (int i = 0; i < TracksToRemove.Count; i++)
            {
                var trackToRemove = TracksToRemove[i];
                if (trackToRemove != null)
                {
                    trackToRemove.Remove(true);
                }
            }

            FlattenHeight(false);

            foreach (var trackToBuild in TracksToBuild)
            {
                trackToBuild.SetTint();

                // Ghosts that are already built are only untinted.
                if (!trackToBuild.IsBuilt)
                {
                    OnGhostBuild(trackToBuild);
                    trackToBuild.Build(trackToBuild.Position);
                    trackToBuild.Company = Company.Current;
                }
            }

            foreach (var trackAlreadyBuilt in AlreadyBuiltTracks)
            {
                if (trackAlreadyBuilt != null)
                {
                    trackAlreadyBuilt.SetTint();
                }
            }

            foreach (var bridgeToBuild in BridgesToBuild)
            {
                bridgeToBuild.SetTint();
                bridgeToBuild.Build(bridgeToBuild.Position);
                bridgeToBuild.Company = Company.Current;
            }

            foreach (var tunnelToBuild in TunnelsToBuild)
            {
                tunnelToBuild.SetTint();
                tunnelToBuild.Build(tunnelToBuild.Position);
                tunnelToBuild.Company = Company.Current;
            }

            foreach (var pair in _parents)
            {
                pair.Key.Parent = pair.Value;
            }

            Cleanup();
        }

        /// <summary>
        /// Cells on the track's bottom layer must be in an unlocked region, have planned ground
        /// below the track, and have no liquid beneath unless the track is a bridge track. Every
        /// cell may only hold tracks being replaced or buildings CanBuildOver accepts.
        /// </summary>
        private bool CanBuild(TTrack ghost)
        {
            using (var buildingPositions = ghost.TakeXyzPositions())
            {
                foreach (var buildingPosition in buildingPositions)
                {
                    if (buildingPosition.Y == ghost.Position.Y)
                    {
                        var xzPosition = (Xz)buildingPosition;
                        if (!RegionManager.Current.IsUnlocked(xzPosition))
                        {
                            return false;
                        }

                        if (GetHeight(xzPosition) >= ghost.Position.Y)
                        {
                            return false;
                        }

                        if (WorldManager.Current.GetVoxel(new Xyz(buildingPosition.X, buildingPosition.Y - 1, buildingPosition.Z)).IsLiquid && !_tempBridgeTracksHashSet.Contains(ghost))
                        {
                            return false;
                        }
                    }

                    using (var buildings = PooledList<Building>.Take())
                    {
                        WorldManager.Current.GetBuildingList(buildingPosition, buildings);
                        foreach (var building in buildings)
                        {
                            if (!IsTrackToRemove(building) && !CanBuildOver(ghost, building))
                            {
                                return false;
                            }
                        }
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Bottom-layer cells must be unlocked, and any cell holding a building other than a plant
        /// fails the check.
        /// </summary>
        private bool CanBuildBridge(TTrackBridge bridgeGhost)
        {
            using (var buildingPositions = bridgeGhost.TakeXyzPositions())
            {
                foreach (var buildingPosition in buildingPositions)
                {
                    if ((buildingPosition.Y == bridgeGhost.Position.Y) && !RegionManager.Current.IsUnlocked((Xz)buildingPosition))
                    {
                        return false;
                    }
                    if (BuildingHelper.ContainsBuildingsExcept<Plant>(buildingPosition))
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        private bool CanBuildTunnel(TTrackTunnel tunnelGhost)
        {
            using (var buildingPositions = tunnelGhost.TakeXyzPositions())
            {
                foreach (var buildingPosition in buildingPositions)
                {
                    if ((buildingPosition.Y == tunnelGhost.Position.Y) && !RegionManager.Current.IsUnlocked((Xz)buildingPosition))
                    {
                        return false;
                    }

                    if (BuildingHelper.ContainsBuildingsExcept<Plant>(buildingPosition))
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// The first write for a column is always stored and its key recorded. Later writes keep
        /// the lower value with changeIfLess, keep the higher with changeIfGreater, and overwrite
        /// with neither. For example, with 5 stored, (4, less) stores 4 and (6, less) keeps 5.
        /// </summary>
        private void ChangeHeight(Xz position, int height, bool changeIfLess, bool changeIfGreater)
        {
            if (_positionToHeight.TryGetValue(position, out int value))
            {
                if (changeIfLess && height >= value)
                {
                    return;
                }

                if (changeIfGreater && height <= value)
                {
                    return;
                }

                _positionToHeight[position] = height;
            }
            else
            {
                _positionToHeight[position] = height;
                _positionToHeightKeys.Add(position);
            }
        }

        /// <summary>
        /// Resets all per-preview state and the world's flatten preview, but does not destroy ghost
        /// objects; RemoveGhosts does that first. preserveEstimate keeps the hint visible while
        /// ghosts are rebuilt.
        /// </summary>
        private void Cleanup(bool preserveEstimate = false)
        {
            _state = null;
            _valid = null;

            _canBuild = false;
            _bridgeTooHigh = false;
            _length = 0;

            _priceCounter.Reset();

            TracksToRemove.Clear();
            TracksToBuild.Clear();
            AlreadyBuiltTracks.Clear();

            BridgesToBuild.Clear();
            TunnelsToBuild.Clear();

            _parents.Clear();

            _positionToHeight.Clear();
            _positionToHeightKeys.Clear();
            _heights.Clear();

            _selectionArea.Clear();
            _selection.Clear();

            WorldManager.Current.ResetPreview();

            if (!preserveEstimate)
            {
                ToolHintManager.Current.Hide();
            }
        }

        /// <summary>
        /// First clears bridge entries whose ghost was dropped as a duplicate or already built, so
        /// they break runs. Each run of span tracks then becomes groups of one span plus one pier
        /// body. The remainder becomes a final span, when the run is followed by another bridge
        /// track and exactly spanLength tracks are left, or otherwise single bodies.
        /// </summary>
        private void CreateBridgeGhosts()
        {
            for (int i = 0; i < _tempBridgeTracks.Count; i++)
            {
                if (!_tempTracksToBuildHashSet.Contains(_tempBridgeTracks[i]))
                {
                    _tempBridgeTracks[i] = default;
                }
            }

            var spanLength = BridgeAsset.SharedData.SpanLength;

            int index = 0;
            while (index < _tempBridgeTracks.Count)
            {
                if (_tempBridgeTracks[index] != null)
                {
                    if (IsBridgeSpan(_tempBridgeTracks[index]))
                    {
                        var sectionLength = 1;
                        for (int j = index + 1; j < _tempBridgeTracks.Count; j++)
                        {
                            if (_tempBridgeTracks[j] == null || !IsBridgeSpan(_tempBridgeTracks[j]))
                            {
                                break;
                            }

                            sectionLength++;
                        }
                        var endOfSectionI = index + sectionLength;
                        var isPartOfStraightSection = endOfSectionI < _tempBridgeTracks.Count && _tempBridgeTracks[endOfSectionI] != null;

                        // Example with spanLength 3: a run of 9 gives 2 groups using 8 tracks. The
                        // 1 left becomes a body with no pier when another bridge track follows, or
                        // a body with a pier when the run ends the bridge.
                        var spansCount = sectionLength / (spanLength + 1);
                        for (int j = 0; j < spansCount; j++)
                        {
                            AddBridgeSpan(ref index, spanLength);
                            AddBridge(ref index, true);
                        }

                        sectionLength -= spansCount * (spanLength + 1);

                        if (isPartOfStraightSection && sectionLength == spanLength)
                        {
                            AddBridgeSpan(ref index, spanLength);
                            sectionLength -= spanLength;
                        }

                        for (int j = 0; j < sectionLength; j++)
                        {
                            AddBridge(ref index, !isPartOfStraightSection && j == sectionLength - 1);
                        }
                    }
                    else
                    {
                        AddBridge(ref index, true);
                    }
                }
                else
                {
                    index++;
                }
            }

            // Prices and checks every bridge building, piers included.
            foreach (var bridgeToBuild in BridgesToBuild)
            {
                _priceCounter.Add(bridgeToBuild, bridgeToBuild.Price);

                _canBuild = _canBuild && CanBuildBridge(bridgeToBuild);
            }
        }

        /// <summary>
        /// Turning is allowed only when continuing from an existing track.
        /// </summary>
        private void CreateGhosts(TrackBuilderToolMode mode, UnityEngine.Vector3 origin, TDirection direction, UnityEngine.Vector3 target, bool canTurn)
        {
            try
            {
                // Keeps the hint up while the ghosts are rebuilt.
                RemoveGhosts(true);

                Resolve(mode, _tempVirtualTracks, origin, direction, target, canTurn && _originTrack != null);
                // With no virtual tracks, _canBuild stays false and the finally block still clears
                // the scratch state.
                if (_tempVirtualTracks.Count == 0)
                {
                    return;
                }

                _canBuild = true;

                var lastVirtualTrack = _tempVirtualTracks[_tempVirtualTracks.Count - 1];
                _hintPosition = GetHintPosition(lastVirtualTrack.Joint.GetPosition(lastVirtualTrack.Position));

                foreach (var virtualTrack in _tempVirtualTracks)
                {
                    using (var xzPositions = virtualTrack.Joint.Track.TakeXzPositions((Xz)virtualTrack.Position))
                    {
                        var originHeight = virtualTrack.Position.Y - 1;

                        foreach (var xzPosition in xzPositions) 
                        {
                            // Each column is planned at the track's base; in Bridge mode lower
                            // ground is left as is, so only ground above the base is cut. With
                            // changeIfLess, a column shared by several tracks keeps the lowest
                            // value.
                            var height = mode == TrackBuilderToolMode.Bridge ? Mathf.Min(originHeight, WorldManager.Current.GetHeight(xzPosition)) : originHeight;
                            ChangeHeight(xzPosition, height, true, false);
                        }
                    }
                }

                for (int i = 0; i < _tempVirtualTracks.Count; i++)
                {
                    var virtualTrack = _tempVirtualTracks[i];
                    var trackToBuild = Take(mode, virtualTrack);
                    // One-based path order; GetOriginTrack uses it to find the last track of the
                    // run.
                    trackToBuild.RebuildIndex = i + 1;
                    trackToBuild.Place(virtualTrack.Position, true);
                    for (int j = 0; j < trackToBuild.PathCount; j++)
                    {
                        trackToBuild.GetPath(j).IsFlipped = virtualTrack.IsFlipped;
                    }

                    _length += trackToBuild.GetMaxCurveLength();

                    _tempTracksToBuild.Add(trackToBuild);

                    // A default entry is added for tracks that need no bridge or tunnel, keeping
                    // these lists aligned with the ghost order so gaps end runs.
                    if (mode == TrackBuilderToolMode.Bridge)
                    {
                        if (IsBridge(trackToBuild))
                        {
                            trackToBuild.RebuildMode = RebuildMode.Immutable;
                            _tempBridgeTracks.Add(trackToBuild);
                            _tempBridgeTracksHashSet.Add(trackToBuild);
                        }
                        else
                        {
                            _tempBridgeTracks.Add(default);
                        }
                    }
                    else if (mode == TrackBuilderToolMode.Tunnel)
                    {
                        if (IsTunnel(trackToBuild))
                        {
                            trackToBuild.RebuildMode = RebuildMode.Immutable;
                            _tempTunnelTracks.Add(trackToBuild);
                            _tempTunnelTracksHashSet.Add(trackToBuild);
                        }
                        else
                        {
                            _tempTunnelTracks.Add(default);
                        }
                    }
                }

                Rebuild(_tempTracksToBuild, _tempTracksToRemove);
                OnRebuilt(_tempTracksToBuild, _tempTracksToRemove);

                foreach (var trackToRemove in _tempTracksToRemove)
                {
                    // Hidden rather than removed so RemoveGhosts can show them again. Removal is
                    // charged only for tracks with no parent or with a bridge or tunnel parent.
                    trackToRemove.ToggleVisibility(false);

                    if (trackToRemove.Parent == null || trackToRemove.Parent is TrackBridge || trackToRemove.Parent is TrackTunnel)
                    {
                        _priceCounter.Add(trackToRemove, RemoveHelper.GetRemovePrice(trackToRemove.Company, trackToRemove.BuildTime, trackToRemove.Price));
                    }

                    TracksToRemove.Add(trackToRemove);
                }

                for (int i = 0; i < _tempTracksToBuild.Count; i++)
                {
                    var trackToBuild = _tempTracksToBuild[i];

                    // A ghost matching an earlier accepted ghost in the same cell is discarded;
                    // one matching an existing world track is discarded, and that track is kept
                    // and tinted.
                    if (IsDuplicate(trackToBuild))
                    {
                        trackToBuild.Remove(true);

                        continue;
                    }

                    var trackAlreadyBuilt = GetAlreadyBuiltTrack(trackToBuild);
                    if (trackAlreadyBuilt != null)
                    {
                        trackToBuild.Remove(true);
                        AlreadyBuiltTracks.Add(trackAlreadyBuilt);
                        AddToTempSelectionArea(trackAlreadyBuilt);
                    }
                    else
                    {
                        _canBuild = _canBuild && CanBuild(trackToBuild);
                        _priceCounter.Add(trackToBuild, GetPrice(trackToBuild));
                        TracksToBuild.Add(trackToBuild);
                        _tempTracksToBuildHashSet.Add(trackToBuild);
                        _tempPositionToTracks.Add(trackToBuild.Position, trackToBuild);
                        AddToTempSelectionArea(trackToBuild);
                    }
                }

                if (mode == TrackBuilderToolMode.Bridge)
                {
                    CreateBridgeGhosts();
                }

                if (mode == TrackBuilderToolMode.Tunnel)
                {
                    CreateTunnelGhosts();
                }

                if (_originTrack != null)
                {
                    AddToTempSelectionArea(_originTrack);
                }

                // Grows each footprint column into its 3x3 neighbourhood for the selection.
                for (int i = 0; i < _tempSelectionArea.Count; i++)
                {
                    for (int xOffset = -1; xOffset <= 1; xOffset++)
                    {
                        for (int zOffset = -1; zOffset <= 1; zOffset++)
                        {
                            _selectionArea.Add(_tempSelectionArea[i] + new Xz(xOffset, zOffset));
                        }
                    }
                }

                // Every planned column must be flattenable to its height, and its cost is added to
                // the price.
                foreach (var position in _positionToHeightKeys)
                {
                    var height = _positionToHeight[position];
                    var surface = WorldManager.Current.GetSurface(position);
                    _canBuild = _canBuild && FlattenHelper.CanFlatten(surface, height);
                    _priceCounter.Add(ToolHelper.GetFlattenPrice(surface, height));
                    _heights.Add(new Xyz(position.X, height, position.Z));
                }

                FlattenHeight(true);
            }
            finally
            {
                _tempVirtualTracks.Clear();
                _tempTracksToBuild.Clear();
                _tempTracksToBuildHashSet.Clear();
                _tempTracksToRemove.Clear();
                _tempPositionToTracks.Clear();
                _tempSelectionArea.Clear();
                _tempBridgeTracks.Clear();
                _tempBridgeTracksHashSet.Clear();
                _tempTunnelTracks.Clear();
                _tempTunnelTracksHashSet.Clear();
            }
        }

        /// <summary>
        /// Same dropping of lost ghosts as CreateBridgeGhosts. Each run of tunnel-body tracks gets
        /// tunnels whose first is marked In and whose last is marked Out, so a run of 3 gives In,
        /// Default, Out and a run of 1 gets both flags. Other tunnel tracks get no building.
        /// </summary>
        private void CreateTunnelGhosts()
        {
            for (int i = 0; i < _tempTunnelTracks.Count; i++)
            {
                if (!_tempTracksToBuildHashSet.Contains(_tempTunnelTracks[i]))
                {
                    _tempTunnelTracks[i] = default;
                }
            }

            int index = 0;
            while (index < _tempTunnelTracks.Count)
            {
                if (_tempTunnelTracks[index] != null)
                {
                    if (IsTunnelBody(_tempTunnelTracks[index]))
                    {
                        var sectionLength = 1;
                        for (int j = index + 1; j < _tempTunnelTracks.Count; j++)
                        {
                            if (_tempTunnelTracks[j] == null || !IsTunnelBody(_tempTunnelTracks[j]))
                            {
                                break;
                            }

                            sectionLength++;
                        }

                        for (int j = 0; j < sectionLength; j++)
                        {
                            var type = TrackTunnelType.Default;
                            if (j == 0)
                            {
                                type |= TrackTunnelType.In;
                            }

                            if (j == sectionLength - 1)
                            {
                                type |= TrackTunnelType.Out;
                            }

                            AddTunnel(ref index, type);
                        }
                    }
                    else
                    {
                        index++;
                    }
                }
                else
                {
                    index++;
                }
            }

            foreach (var tunnelToBuild in TunnelsToBuild)
            {
                _priceCounter.Add(tunnelToBuild, tunnelToBuild.Price);

                _canBuild = _canBuild && CanBuildTunnel(tunnelToBuild);
            }
        }

        private void FlattenHeight(bool preview)
        {
            foreach (var height in _heights)
            {
                WorldManager.Current.FlattenHeight(height, true, preview);
            }
        }

        /// <summary>
        /// Looks only at buildings in the ghost's first cell and ignores tracks already chosen for
        /// replacement; a match must satisfy AlreadyBuilt in both directions.
        /// </summary>
        private TTrack GetAlreadyBuiltTrack(TTrack trackToBuild)
        {
            using var xyzPositions = trackToBuild.TakeXyzPositions();
            using var buildings = WorldManager.Current.TakeBuildings(xyzPositions[0]);
            foreach (var building in buildings)
            {
                if (building is TTrack track && !TracksToRemove.Contains(track) && AlreadyBuilt(trackToBuild, track) && AlreadyBuilt(track, trackToBuild))
                {
                    return track;
                }
            }

            return default;
        }

        /// <summary>
        /// 0 until an origin is picked. In bridge or tunnel mode it is 0 when continuing from a
        /// track already inside a bridge or tunnel, or when a nonzero height was kept from the last
        /// segment. Otherwise it is the asset's default height, or minus its default depth.
        /// </summary>
        private int GetDefaultCursorHeight()
        {
            if (CanSetCursorHeight)
            {
                if (Mode == TrackBuilderToolMode.Bridge)
                {
                    if (_originTrack != null && _originTrack.Parent is TTrackBridge || _originCursorHeight.GetValueOrDefault() != 0)
                    {
                        return 0;
                    }

                    return BridgeAsset.SharedData.DefaultHeight;
                }

                if (Mode == TrackBuilderToolMode.Tunnel)
                {
                    if (_originTrack != null && _originTrack.Parent is TTrackTunnel || _originCursorHeight.GetValueOrDefault() != 0)
                    {
                        return 0;
                    }

                    return -TunnelAsset.SharedData.DefaultDepth;
                }
            }

            return 0;
        }

        /// <summary>
        /// Planned height for the current preview if one is recorded, otherwise the world height.
        /// </summary>
        private int GetHeight(Xz xz)
        {
            if (_positionToHeight.TryGetValue(xz, out var height))
            {
                return height;
            }
            return WorldManager.Current.GetHeight(xz);
        }

        private UnityEngine.Vector3 GetHintPosition(UnityEngine.Vector3 position) => position + new UnityEngine.Vector3(0f, 1f, 0f);

        /// <summary>
        /// The ghost with the highest RebuildIndex, which is the end of the run; with &gt;=, ties
        /// go to the later ghost.
        /// </summary>
        private TTrack GetOriginTrack()
        {
            TTrack result = default;
            var index = int.MinValue;
            foreach (var trackToBuild in TracksToBuild)
            {
                if (trackToBuild != null)
                {
                    var track = trackToBuild;
                    var rebuildIndex = track.RebuildIndex;
                    if (rebuildIndex >= index)
                    {
                        result = track;
                        index = rebuildIndex;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// For each column, scans down from position.Y for the first level the planned ground
        /// reaches that is not liquid. The highest such level plus one is the pier bottom. The
        /// result is the drop from position.Y to it, never below 0.
        /// </summary>
        private int GetPierBaseHeight(Xyz position, Xz size)
        {
            var height = -32;

            for (int x = position.X; x < position.X + size.X; x++)
            {
                for (int z = position.Z; z < position.Z + size.Z; z++)
                {
                    var terrainHeight = GetHeight(new Xz(x, z));
                    for (int y = position.Y; y > -32; y--)
                    {
                        if (terrainHeight >= y && !WorldManager.Current.GetVoxel(new Xyz(x, y, z)).IsLiquid)
                        {
                            height = Mathf.Max(height, y + 1);
                            break;
                        }
                    }
                }
            }

            return Mathf.Max(position.Y - height, 0);
        }

        /// <summary>
        /// Intersects the mouse ray with the horizontal plane at the given point's height.
        /// </summary>
        private UnityEngine.Vector3 GetPlanePoint(UnityEngine.Vector3 inPoint)
        {
            Ray ray = CameraController.Current.Camera.ScreenPointToRay(Input.mousePosition);
            new UnityEngine.Plane(UnityEngine.Vector3.up, new UnityEngine.Vector3(0.0f, inPoint.y, 0.0f)).Raycast(ray, out float enter);
            return ray.GetPoint(enter);
        }

        /// <summary>
        /// No target until the mouse leaves the pick threshold, and none while it is over the
        /// origin track's own collider.
        /// </summary>
        private bool HasTarget()
        {
            if (_originMousePosition != null)
            {
                return false;
            }

            if (_originTrack != null)
            {
                var collider = _originTrack.GetComponent<Collider>();
                if (collider != null && collider.Raycast(CameraController.Current.Camera.ScreenPointToRay(Input.mousePosition), out _, 1000))
                {
                    return false;
                }
            }

            return true;
        }

        private void HighlightOrigin()
        {
            if (_originTrack != null)
            {
                _originTrack.SetTint(GameColors.BuildAllowedTintColor);
                _selection.SelectGhost(_originTrack);
            }
            else
            {
                _selection.SelectCursor(_origin, GetHalfCursorSize());
            }
        }

        /// <summary>
        /// Also the research Changed handler: keeps only unlocked assets. Once settings exist, it
        /// fills an unset bridge or tunnel choice with the first unlocked one.
        /// </summary>
        private void InitializeAssets()
        {
            _bridgeAssets.Clear();
            foreach (var bridgeAsset in Manager<AssetLibrary>.Current.GetAll<TTrackBridge>())
            {
                if (ResearchHelper.IsUnlocked(bridgeAsset.SharedData.Research))
                {
                    _bridgeAssets.Add(bridgeAsset);
                }
            }

            _tunnelAssets.Clear();
            foreach (var tunnelAsset in Manager<AssetLibrary>.Current.GetAll<TTrackTunnel>())
            {
                if (ResearchHelper.IsUnlocked(tunnelAsset.SharedData.Research))
                {
                    _tunnelAssets.Add(tunnelAsset);
                }
            }

            if (ToolSettings != null)
            {
                if (BridgeAsset == null && _bridgeAssets.Count > 0)
                {
                    BridgeAsset = _bridgeAssets[0];
                }

                if (TunnelAsset == null && _tunnelAssets.Count > 0)
                {
                    TunnelAsset = _tunnelAssets[0];
                }
            }
        }

        /// <summary>
        /// Compares only with ghosts already accepted at the same position, using AlreadyBuilt in
        /// one direction.
        /// </summary>
        private bool IsDuplicate(TTrack trackToBuild)
        {
            foreach (var track in _tempPositionToTracks[trackToBuild.Position])
            {
                if (AlreadyBuilt(trackToBuild, track))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// True when any column under the track has world height exactly one below it, meaning the
        /// track rests on the terrain somewhere.
        /// </summary>
        private bool IsOnSurface(TTrack track)
        {
            using (var positions = track.TakeXzPositions())
            {
                foreach (var position in positions)
                {
                    if (WorldManager.Current.GetHeight(position) == track.Position.Y - 1)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        private bool IsTrackToRemove(Building building) => building is TTrack track && TracksToRemove.Contains(track);

        /// <summary>
        /// A null filter accepts any value. Among the joints that pass, returns the one whose
        /// direction best matches the horizontal direction to the target; the low start value lets
        /// any joint beat it. Returns null if none passes.
        /// </summary>
        private TrackJoint PickJoint(UnityEngine.Vector3 origin, UnityEngine.Vector3 target, bool? connectable, bool? isConnected)
        {
            var direction = (target - origin).WithY(0f, true).normalized;

            float maxDotProduct = -32768f;
            TrackJoint trackJoint = default;

            foreach (var virtualTrackJoint in OriginTrack.Joints)
            {
                if (connectable == null || virtualTrackJoint.Connectable == connectable.Value)
                {
                    if (isConnected == null || virtualTrackJoint.IsConnected == isConnected.Value)
                    {
                        float dotProduct = UnityEngine.Vector3.Dot(direction, virtualTrackJoint.Direction);
                        if (dotProduct > maxDotProduct)
                        {
                            maxDotProduct = dotProduct;
                            trackJoint = virtualTrackJoint;
                        }
                    }
                }
            }

            return trackJoint;
        }

        /// <summary>
        /// Shows the hidden replacement targets again, destroys ghost tracks, bridges and tunnels,
        /// untints existing matches, then runs Cleanup.
        /// </summary>
        private void RemoveGhosts(bool preserveEstimate = false)
        {
            for (int i = 0; i < TracksToRemove.Count; i++)
            {
                var trackToRemove = TracksToRemove[i];
                if (trackToRemove != null)
                {
                    trackToRemove.ToggleVisibility(true);
                }
            }

            foreach (var trackToBuild in TracksToBuild)
            {
                trackToBuild.Remove(true);
            }

            foreach (var trackAlreadyBuilt in AlreadyBuiltTracks)
            {
                if (trackAlreadyBuilt != null)
                {
                    trackAlreadyBuilt.SetTint();
                }
            }

            foreach (var bridgeToBuild in BridgesToBuild)
            {
                bridgeToBuild.Remove(true);
            }

            foreach (var tunnelToBuild in TunnelsToBuild)
            {
                tunnelToBuild.Remove(true);
            }

            Cleanup(preserveEstimate);
        }

        private void ResetOrigin()
        {
            if (_originTrack != null)
            {
                _originTrack.SetTint();
                _originTrack = default;
            }

            _originMousePosition = null;
            _origin = default;
            _originPicked = false;
            _cursorHeight = default;
            // Zero, unlike the null set by the Mode setter; GetDefaultCursorHeight treats both the
            // same.
            _originCursorHeight = 0;
        }

        /// <summary>
        /// Untints the previous origin track and clears the selection before switching. A track
        /// origin takes the point under the mouse at the track's height.
        /// </summary>
        private void SetOrigin(TTrack originTrack)
        {
            if (_originTrack != null)
            {
                _originTrack.SetTint();
                _selection.Clear();
            }

            _originTrack = originTrack;
            _origin = _originTrack != null ? GetPlanePoint(_originTrack.transform.position) : PickOrigin();

            HighlightOrigin();
        }

        private void TryReset()
        {
            RemoveGhosts();
            HighlightOrigin();
        }

        /// <summary>
        /// Result of Decompose: offsets along and across the direction, with Right and RightInt as
        /// magnitudes.
        /// </summary>
        protected struct Decomposition
        {
            public bool Clockwise;
            public float Forward;
            public float Right;
            public int ForwardInt;
            public int RightInt;
        }

        /// <summary>
        /// Stored per tool key in ToolSettingsManager, so the choices outlive a single activation.
        /// </summary>
        protected class TrackBuilderToolSettings
        {
            public TTrackBridge BridgeAsset { get; set; }
            public TTrackTunnel TunnelAsset { get; set; }
        }

        /// <summary>
        /// Compared field by field with the default struct equality to decide whether ghosts must
        /// be rebuilt.
        /// </summary>
        private struct State
        {
            public int BridgeAssetId;
            public bool CanTurn;
            public int? CursorHeight;
            public TrackBuilderToolMode Mode;
            public UnityEngine.Vector3 Origin;
            public UnityEngine.Vector3 Target;
            public int TrackAssetId;
            public int TunnelAssetId;
        }

        protected abstract TTrackBridge CreateBridgeBody(TTrack track);
        protected abstract TTrackBridge CreateBridgePier(TTrack track, int height);
        protected abstract TTrackBridge CreateBridgeSpan(TTrack track);
        protected abstract VirtualTrackPathfinder CreatePathfinder();
        protected abstract TTrackTunnel CreateTunnel(TTrack track, TrackTunnelType type);
        protected abstract TDirection GetDirection(UnityEngine.Vector3 vector);
        protected abstract TrackJoint GetElementaryTrackJoint(TDirection direction);
        protected abstract Xz GetForward(TDirection direction);
        protected abstract float GetHalfCursorSize();
        protected abstract int GetPierExtraHeight(TTrack track);
        protected abstract BuildingRotation GetRotation(TDirection direction);
        protected abstract TrackJoint GetTrackJoint(TDirection direction, Node virtualTrack);
        /// <summary>
        /// Consecutive tracks for which this is true are grouped into spans by CreateBridgeGhosts.
        /// </summary>
        protected abstract bool IsBridgeSpan(TTrack track);
        /// <summary>
        /// Consecutive tracks for which this is true are grouped into In/Out tunnel runs.
        /// </summary>
        protected abstract bool IsTunnelBody(TTrack track);
        protected abstract UnityEngine.Vector3 PickOrigin();
        protected abstract UnityEngine.Vector3 PickTarget();
        /// <summary>
        /// Fills virtualTracks with the run from origin toward target; an empty result means
        /// nothing is shown.
        /// </summary>
        protected abstract void Resolve(TrackBuilderToolMode mode, List<VirtualTrack> virtualTracks, UnityEngine.Vector3 origin, TDirection direction, UnityEngine.Vector3 target, bool canTurn);
        /// <summary>
        /// Returning true places no pier, even when the pier height is positive.
        /// </summary>
        protected abstract bool SkipBridgePier(TTrack track, int height);
        /// <summary>
        /// Supplies the ghost track for one virtual track; CreateGhosts then places it and sets its
        /// rebuild index and path flips.
        /// </summary>
        protected abstract TTrack Take(TrackBuilderToolMode mode, VirtualTrack virtualTrack);
    }
}
