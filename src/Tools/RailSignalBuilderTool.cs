/*
 * Places rail signals. Each frame it finds the rail connection whose signal point lies nearest the
 * mouse ray and builds temporary ghost signals there. In multiple mode it also builds them at
 * spaced intervals in both directions along the line. It prices the ghosts together with the
 * existing signals they replace, and a click charges the company and turns the ghosts into real
 * signals. The ghosts and the replaced signals are held in two lists that RemoveGhosts empties
 * whenever the hover state changes, so only one set of ghosts exists at a time. Activate and
 * Deactivate pair up the hotkey panel, the white-mode request, the signal layers and the signal
 * tints.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using QuateRel;
using QuateRel.Audio;
using QuateRel.Buildings;
using QuateRel.Game;
using QuateRel.Game.UI;
using QuateRel.Tools.Remover;
using QuateRel.Tracks;
using QuateRel.Tracks.Rails;
using QuateRel.UI;

namespace QuateRel.Tools
{
    public class RailSignalBuilderTool : ITool
    {
        private static readonly Color _intersectionColor = new Color(1, 1, 1, 0.5f);
        private static readonly Color _oneWaySignalColor = new Color(0, 1, 0);
        private static readonly Color _twoWaySignalColor = new Color(1, 1, 0);

        /// <summary>
        /// GetDistanceToNextSignalMessage fills this format with string.Format, passing the
        /// formatted distance as the only argument. The leading newline puts each distance under
        /// the one-way or two-way label.
        /// </summary>
        private readonly string _nextIntersectionMessageFormat = "\n" + $"{S.RailSignalBuilderToolNextIntersectionDistance.ToString().Colorify(_intersectionColor)}";

        private readonly string _nextSignalMessageFormat = "\n" +
                                                           $"{S.RailSignalBuilderToolNextSignalDistance}";

        private readonly string _oneWaySignalMessage = $"{S.OneWaySignal.ToString().Colorify(_oneWaySignalColor)}";

        private readonly string _previousIntersectionMessageFormat = "\n" + $"{S.RailSignalBuilderToolPreviousIntersectionDistance.ToString().Colorify(_intersectionColor)}";

        private readonly string _previousSignalMessageFormat = "\n" +
                                                               $"{S.RailSignalBuilderToolPreviousSignalDistance}";

        /// <summary>
        /// These are the ghost signals currently previewed. They are destroyed by RemoveGhosts or
        /// made real by BuildGhosts.
        /// </summary>
        private readonly List<RailSignal> _signals = new List<RailSignal>();

        /// <summary>
        /// These are the existing signals hidden because a ghost replaces them or because they fall
        /// between spaced ghosts. RemoveGhosts shows them again, and BuildGhosts removes them for
        /// real.
        /// </summary>
        private readonly List<RailSignal> _signalsToRemove = new List<RailSignal>();

        private readonly string _twoWaySignalMessage = $"{S.TwoWaySignal.ToString().Colorify(_twoWaySignalColor)}";

        /// <summary>
        /// Both directional walks in multiple mode share this set, so neither walk enters a track
        /// the other has already claimed. CreateGhosts clears it when the walks finish.
        /// </summary>
        private readonly HashSet<Track> _visitedTracks = new HashSet<Track>();

        /// <summary>
        /// This is the hovered track, tinted as blocked when its connection cannot take a signal.
        /// It is remembered so that the tint can be reset later.
        /// </summary>
        private Track _invalidTrack;

        private HotkeyPanelItem _spacingHotkey;

        /// <summary>
        /// This is a snapshot of the last inputs used to build ghosts. Ghosts are rebuilt only when
        /// a new snapshot differs from it or when the mouse is clicked.
        /// </summary>
        private State _state;

        private RailSignalBuilderToolSettings _toolSettings;

        public RailSignalBuilderTool(RailSignal asset)
        {
            Asset = asset;
        }

        public int MaxSpacing { get; } = 100;

        public RailSignal Asset { get; private set; }

        public bool HighlightSignalBlocks
        {
            get => Manager<Settings>.Current.HighlightSignalBlocks.Value;
            set => Manager<Settings>.Current.HighlightSignalBlocks.Value = value;
        }

        /// <summary>
        /// MinSpacing has no initializer, so it is 0, and Spacing can be clamped down to zero.
        /// </summary>
        public int MinSpacing { get; }

        public bool MultipleMode { get; set; }

        public bool ShowSignalDistance
        {
            get => Manager<Settings>.Current.ShowSignalDistance.Value;
            set => Manager<Settings>.Current.ShowSignalDistance.Value = value;
        }

        public int Spacing
        {
            get => _toolSettings.Spacing;
            // The value is clamped on every write, so holding a spacing key stops at 0 or at 100
            // instead of running past them.
            set => _toolSettings.Spacing = Mathf.Clamp(value, MinSpacing, MaxSpacing);
        }

        public void Activate()
        {
            // The settings object is fetched per tool type from a shared manager, so the spacing
            // chosen here is what the Spacing property reads and writes.
            _toolSettings = LazyManager<ToolSettingsManager>.Current.GetOrCreate<RailSignalBuilderToolSettings>(GetType());

            LazyManager<HotkeyPanel>.Current.Add(S.RailSignalBuilderToolMultipleMode)
                .AddKey(Manager<Settings>.Current.MultipleSignalModeKey);

            _spacingHotkey = LazyManager<HotkeyPanel>.Current.Add(S.RailSignalBuilderToolSpacing)
                .AddKey(Manager<Settings>.Current.DecreaseSignalSpacingKey)
                .AddKey(Manager<Settings>.Current.IncreaseSignalSpacingKey);

            LazyManager<HotkeyPanel>.Current.Add(S.RailSignalBuilderToolSignalDistance)
                .AddKey(Manager<Settings>.Current.ShowSignalDistanceKey);

            LazyManager<HotkeyPanel>.Current.Add(S.RailSignalBuilderToolHighlightSignalBlocks)
                .AddKey(Manager<Settings>.Current.HighlightSignalBlocksKey);

            // This request is paired with the Release in Deactivate.
            LazyManager<WhiteMode>.Current.Request();
            CameraController.Current.Camera.ToggleLayer(Layer.Signals, true);

            // The signal-block layer follows the saved setting from the start, instead of waiting
            // for the first OnUpdate.
            ToggleSignalBlocksLayer(HighlightSignalBlocks);
            SetTintAll(null, true);
        }

        public bool Deactivate(bool soft)
        {
            // Ghosts are removed first, so the hidden signals they replaced become visible again
            // before the tool goes away.
            RemoveGhosts();
            LazyManager<HotkeyPanel>.Current.Clear();
            LazyManager<WhiteMode>.Current.Release();
            CameraController.Current.Camera.ToggleLayer(Layer.Signals, false);
            ToggleSignalBlocksLayer(false);
            SetTintAll(null, false);

            return true;
        }

        /// <summary>
        /// Every path returns false.
        /// </summary>
        public bool OnUpdate()
        {
            if (Asset == null)
            {
                return false;
            }

            if (ToolHelper.IsHotkeyDown(Manager<Settings>.Current.MultipleSignalModeKey))
            {
                MultipleMode = !MultipleMode;
            }

            // The spacing hotkey entry is visible only in multiple mode, and spacing can only
            // change there. Hold checks fire on every frame the key is held, so spacing moves by
            // one per frame.
            if (ToolHelper.IsHotkeyActive(_spacingHotkey, MultipleMode))
            {
                if (ToolHelper.IsHotkeyHold(Manager<Settings>.Current.DecreaseSignalSpacingKey))
                {
                    Spacing--;
                }

                if (ToolHelper.IsHotkeyHold(Manager<Settings>.Current.IncreaseSignalSpacingKey))
                {
                    Spacing++;
                }
            }

            if (ToolHelper.IsHotkeyDown(Manager<Settings>.Current.HighlightSignalBlocksKey))
            {
                HighlightSignalBlocks = !HighlightSignalBlocks;
            }

            if (ToolHelper.IsHotkeyDown(Manager<Settings>.Current.ShowSignalDistanceKey))
            {
                ShowSignalDistance = !ShowSignalDistance;
            }

            // This runs every frame so that a toggle takes effect immediately.
            // ToggleSignalBlocksLayer only touches the camera when the visibility actually
            // differs.
            ToggleSignalBlocksLayer(HighlightSignalBlocks);

            var connection = PickConnection();
            if (connection != null)
            {
                ShowHandleIndicators(connection);
            }

            var isMouseDown = InputHelper.WorldMouseDown;
            // Default struct equality compares these fields by value, with Connection compared by
            // reference. Hovering a different connection or changing the asset, mode or spacing
            // therefore triggers a rebuild.
            var state = new State
            {
                AssetId = Asset.SharedData.AssetId,
                MultipleMode = MultipleMode,
                Spacing = Spacing,
                Connection = connection
            };

            // A click also forces a rebuild, so ghosts are rebuilt on the click frame itself
            // before BuildGhosts runs.
            if (!_state.Equals(state) | isMouseDown)
            {
                RemoveGhosts();

                if (connection != null)
                {
                    // A connection that cannot take a signal gets no ghosts at all. Its track is
                    // tinted as blocked and remembered, so RemoveGhosts can clear the tint.
                    if (connection.CanSetSignal())
                    {
                        CreateGhosts(connection);
                    }
                    else
                    {
                        connection.Track.SetBodyTint(GameColors.BuildBlockedTintColor);
                        _invalidTrack = connection.Track;
                    }
                }

                _state = state;
            }

            if (_signals.Count > 0 || _signalsToRemove.Count > 0)
            {
                // The total is the price of each ghost plus the removal price of each signal it
                // displaces. The removal price depends on when that signal was built.
                var price = 0.0;
                foreach (var signal in _signals)
                {
                    price += signal.SharedData.Price;
                }

                foreach (var signal in _signalsToRemove)
                {
                    price += RemoveHelper.GetRemovePrice(Company.Current, signal.BuildTime, signal.SharedData.Price);
                }

                // The hint floats over the existing signal on the hovered connection if there is
                // one, otherwise over the first ghost.
                var hintPosition = GetHintPosition(connection.Signal != null ? connection.Signal : _signals[0]);
                var enoughMoney = Company.Current.HasEnoughMoney(price);
                if (!enoughMoney)
                {
                    LazyManager<ToolHintManager>.Current.Error(hintPosition, price, S.NotEnoughMoney).SetTextAlignment(TextAlignment.Center)
                        .Show();
                }
                else
                {
                    LazyManager<ToolHintManager>.Current.Info(hintPosition, price, GetMessage(connection)).SetTextAlignment(TextAlignment.Center)
                        .Show();
                }

                if (enoughMoney)
                {
                    Manager<CursorManager>.Current.SetCursor(Cursors.Pointer);
                }

                // Ghosts and the track bodies under them turn the allowed or blocked colour
                // depending on whether the company can pay the whole total.
                var tintColor = enoughMoney ? GameColors.BuildAllowedTintColor : GameColors.BuildBlockedTintColor;
                foreach (var signal in _signals)
                {
                    SetTrackBodyTint(signal, tintColor);
                    signal.SetTint(tintColor, true);
                }

                if (isMouseDown)
                {
                    // Execute charges the money and plays the sound. Ghosts become real only when
                    // the charge succeeded.
                    if (ToolHelper.Execute(enoughMoney, price, BudgetItem.Buildings, hintPosition, R.Audio.BuildSmall.Value, R.Audio.BuildBlocked))
                    {
                        BuildGhosts();
                    }
                }
            }

            return false;
        }

        private void BuildGhosts()
        {
            if (_invalidTrack != null)
            {
                _invalidTrack.SetBodyTint(null);
                _invalidTrack = null;
            }

            // Displaced signals are removed before the ghosts are built. Entries that Unity
            // reports as destroyed are skipped.
            foreach (var signal in _signalsToRemove)
            {
                if (signal == null)
                {
                    continue;
                }

                SetTrackBodyTint(signal, null);
                signal.Remove();
            }

            _signalsToRemove.Clear();

            // Tints are cleared before Build, so the built signals and their tracks do not keep
            // the preview colour.
            foreach (var signal in _signals)
            {
                SetTrackBodyTint(signal, null);
                signal.SetTint(null, true);
                signal.Build(signal.Connection);
                LazyManager<ParticleManager>.Current.EmitBuildDust(Xyz.Round(signal.transform.position));
            }

            // Emptying both lists means the next RemoveGhosts call will not destroy the signals
            // just built or show the ones just removed.
            _signals.Clear();
            LazyManager<ToolHintManager>.Current.Hide();
        }

        /// <summary>
        /// In addition to the connection's own rule, this refuses a connection that already holds a
        /// signal of the same asset as the one being placed.
        /// </summary>
        private bool CanSetSignal(RailConnection connection)
        {
            if (!connection.CanSetSignal())
            {
                return false;
            }

            var signal = connection.Signal;

            // A signal of a different asset is allowed, and CreateGhost then treats it as a
            // replacement.
            return signal == null || signal.SharedData.AssetId != Asset.SharedData.AssetId;
        }

        private RailSignal CreateGhost(RailConnection connection)
        {
            if (!CanSetSignal(connection))
            {
                return null;
            }

            // The existing signal is hidden and queued for removal, so only the ghost is visible
            // and its removal price is counted.
            if (connection.Signal != null)
            {
                connection.Signal.Hide();
                _signalsToRemove.Add(connection.Signal);
            }

            // The ghost is a fresh copy of the asset, placed on the connection but not built. It
            // is built only in BuildGhosts.
            var ghost = Object.Instantiate(Asset);
            ghost.Place(connection);
            _signals.Add(ghost);

            return ghost;
        }

        private void CreateGhosts(RailConnection connection)
        {
            CreateGhost(connection);

            if (!MultipleMode)
            {
                return;
            }

            // The two walks advance one step each in turn. The non-short-circuit | makes sure both
            // MoveNext calls run even after one walk ends. On a loop of track, the shared visited
            // set makes the walks meet roughly halfway.
            try
            {
                var leftGhostsCreation = CreateGhosts(connection, false);
                var rightGhostsCreation = CreateGhosts(connection, true);

                while (leftGhostsCreation.MoveNext() | rightGhostsCreation.MoveNext()) { }
            }
            finally
            {
                // The visited set is cleared even if placing a ghost throws, so the next rebuild
                // starts from an empty set.
                _visitedTracks.Clear();
            }
        }

        /// <summary>
        /// This walks from the start connection along single-track segments, yielding after each
        /// step. In the flipped direction it starts from the opposite side and places ghosts on the
        /// inner side, so both walks place signals facing the same way. Length builds up over
        /// segments without a ghost. When it reaches Spacing, a ghost is placed and the length
        /// resets. For example, with Spacing 15 and segments 5 long, ghosts land on the 4th, 8th
        /// and further segments from the start.
        /// </summary>
        private IEnumerator CreateGhosts(RailConnection connection, bool flip)
        {
            if (flip)
            {
                connection = connection.InnerConnection;
            }

            var length = 0f;

            while (true)
            {
                _visitedTracks.Add(connection.Track);

                var nextConnection = GetNextConnection(connection);
                if (nextConnection != null)
                {
                    // Reaching a track already claimed by this walk or the other one ends the
                    // walk. This prevents endless loops on circular lines.
                    if (_visitedTracks.Contains(nextConnection.Track))
                    {
                        break;
                    }

                    connection = nextConnection;
                }

                var signalConnection = flip ? connection.InnerConnection : connection;

                // A dead end or branch (nextConnection is null) always gets a ghost on the last
                // reachable connection, so the line ends with a signal.
                if (length >= Spacing || nextConnection == null)
                {
                    length = 0f;
                    CreateGhost(signalConnection);
                }
                else
                {
                    length += connection.Length;

                    // Any existing signal on a segment between two spaced ghosts is hidden, tinted
                    // as blocked and queued for removal, so the spacing replaces the old layout.
                    if (signalConnection.Signal != null)
                    {
                        SetTrackBodyTint(signalConnection.Signal, GameColors.BuildBlockedTintColor);
                        signalConnection.Signal.Hide();
                        _signalsToRemove.Add(signalConnection.Signal);
                    }
                }

                if (nextConnection == null)
                {
                    break;
                }

                yield return null;
            }
        }

        /// <summary>
        /// This follows the line from the connection's far end through single links and adds up
        /// segment lengths. It stops at the first junction, at linked rails, or at a signal on
        /// either side of a segment, and returns the matching format. It returns null at a dead end
        /// or when it revisits a track.
        /// </summary>
        private string GetDistanceToNextSignalMessage(RailConnection connection, string signalFormat, string intersectionFormat)
        {
            using var visitedTracks = PooledHashSet<Track>.Take();
            visitedTracks.Add(connection.Track);
            var distance = 0f;

            while (true)
            {
                // The starting segment's own length is included, so the distance is measured from
                // the hovered connection rather than from the far end of its track.
                distance += connection.Length;

                // Stepping to the inner connection moves to the other end of the current track
                // before the walk looks at what is attached there.
                connection = connection.InnerConnection;

                var outerConnectionCount = connection.OuterConnectionCount;
                if (outerConnectionCount == 0)
                {
                    break;
                }

                connection = connection.GetOuterConnection(0);

                if (!visitedTracks.Add(connection.Track))
                {
                    break;
                }

                // More than one link on either side, or any linked rails, counts as an
                // intersection. That check comes before the signal check, so a signal at a
                // junction reports the junction.
                if (outerConnectionCount != 1 || connection.OuterConnectionCount != 1 || connection.Track.LinkedRailCount > 0)
                {
                    return string.Format(intersectionFormat, ToolHelper.FormatDistance(distance));
                }

                if (connection.Signal != null || connection.InnerConnection.Signal != null)
                {
                    return string.Format(signalFormat, ToolHelper.FormatDistance(distance));
                }
            }

            return null;
        }

        private Vector3 GetHintPosition(RailSignal signal)
        {
            // The hint sits 2 units above the signal by default. When the signal has a mesh
            // collider, it is placed 0.25 above the top of the mesh bounds instead.
            var position = signal.transform.position + new Vector3(0, 2, 0);
            var meshCollider = signal.GetComponent<MeshCollider>();
            if (meshCollider != null)
            {
                position.y = meshCollider.bounds.max.y + 0.25f;
            }

            return position;
        }

        private string GetMessage(RailConnection connection)
        {
            // A signal on the opposite side of the same spot makes it two-way.
            // GetDistanceToNextSignalMessage may return null, and appending null adds nothing.
            var message = connection.InnerConnection.Signal != null ? _twoWaySignalMessage : _oneWaySignalMessage;
            if (ShowSignalDistance)
            {
                message += GetDistanceToNextSignalMessage(connection, _nextSignalMessageFormat, _nextIntersectionMessageFormat);
                message += GetDistanceToNextSignalMessage(connection.InnerConnection, _previousSignalMessageFormat, _previousIntersectionMessageFormat);
            }

            return message;
        }

        /// <summary>
        /// This returns the connection that continues the line beyond this track. It returns null
        /// at a branch or dead end, at a track with a parent other than a bridge, or where no
        /// signal can be set, and a null result ends a spacing walk.
        /// </summary>
        private RailConnection GetNextConnection(RailConnection connection)
        {
            connection = connection.InnerConnection;

            if (connection.OuterConnectionCount != 1)
            {
                return null;
            }

            connection = connection.GetOuterConnection(0);

            if (connection.OuterConnectionCount != 1)
            {
                return null;
            }

            if (connection.Track.Parent != null && connection.Track.Parent is not TrackBridge)
            {
                return null;
            }

            if (!connection.CanSetSignal())
            {
                return null;
            }

            return connection;
        }

        private RailConnection PickConnection()
        {
            RailConnection foundConnection = null;
            var mouseRay = Camera.main.ScreenPointToRay(Input.mousePosition);
            var shortestDistance = float.MaxValue;

            using (var connections = this.TakeConnectionsAround<Rail, RailConnection>())
            {
                foreach (var connection in connections)
                {
                    // Unity keeps Ray.direction normalized, so this cross-product length is the
                    // perpendicular distance from the signal point to the mouse ray. The
                    // connection whose signal point is closest to the ray wins.
                    var distance = Vector3.Cross(mouseRay.direction, connection.GetSignalPosition() - mouseRay.origin).magnitude;
                    if (distance < shortestDistance)
                    {
                        foundConnection = connection;
                        shortestDistance = distance;
                    }
                }
            }

            // The result is null when there are no tracks around the cursor.
            return foundConnection;
        }

        private void RemoveGhosts()
        {
            if (_invalidTrack != null)
            {
                _invalidTrack.SetBodyTint(null);
                _invalidTrack = null;
            }

            // Entries that Unity reports as destroyed are skipped. Every other hidden signal is
            // shown again and its track tint is reset.
            foreach (var signal in _signalsToRemove)
            {
                if (signal == null)
                {
                    continue;
                }

                SetTrackBodyTint(signal, null);

                signal.Show();
            }

            _signalsToRemove.Clear();

            foreach (var signal in _signals)
            {
                SetTrackBodyTint(signal, null);
                signal.DestroyGameObject(false);
            }

            _signals.Clear();
            LazyManager<ToolHintManager>.Current.Hide();
        }

        /// <summary>
        /// Activate passes ignoreWhiteMode true and Deactivate passes false. Both pass null as the
        /// colour.
        /// </summary>
        private void SetTintAll(Color? color, bool ignoreWhiteMode)
        {
            foreach (var signal in Object.FindObjectsByType<RailSignal>(FindObjectsSortMode.None))
            {
                if (signal != null)
                {
                    signal.SetTint(color, ignoreWhiteMode);
                }
            }
        }

        private void SetTrackBodyTint(RailSignal signal, Color? color)
        {
            if (signal.Connection == null || signal.Connection.Track == null)
            {
                return;
            }

            signal.Connection.Track.SetBodyTint(color);
        }

        private void ShowHandleIndicators(RailConnection connection)
        {
            var track = connection.Track;
            for (var i = 0; i < track.ConnectionCount; i++)
            {
                var trackConnection = track.GetConnection(i);
                if (CanSetSignal(trackConnection))
                {
                    // The hovered connection gets 0 for the last argument, and every other usable
                    // connection on the same track gets 0.6.
                    LazyManager<HandleIndicatorManager>.Current.Show(trackConnection.GetSignalPosition(), GameColors.TrackHandleColor,
                        trackConnection != connection ? 0.6f : 0f);
                }
            }
        }

        /// <summary>
        /// This collects every connection of every track in the 3×3 cells around the hovered voxel
        /// at one height. The pooled list is returned to the caller, which must dispose it, as
        /// PickConnection does with using.
        /// </summary>
        private PooledList<TTrackConnection> TakeConnectionsAround<TTrack, TTrackConnection>()
            where TTrack : Track
            where TTrackConnection : TrackConnection
        {
            var buildingVoxel = VoxelRaycaster.GetBuildingOrVoxelPosition<TTrack>(Input.mousePosition, false);
            var position = buildingVoxel.Xyz;
            // When the raycast hit bare voxels rather than a building, the search moves up one
            // level, onto the surface.
            if (buildingVoxel.Building == null)
            {
                position += Xyz.Up;
            }

            var connections = PooledList<TTrackConnection>.Take();
            // A unique list is used so that a track spanning several of the nine cells contributes
            // its connections only once.
            var tracks = PooledUniqueList<TTrack>.Take();

            for (var x = position.X - 1; x <= position.X + 1; x++)
            {
                for (var z = position.Z - 1; z <= position.Z + 1; z++)
                {
                    var floorPosition = new Xyz(x, position.Y, z);
                    using var buildings = Manager<WorldManager>.Current.TakeBuildings(floorPosition);
                    foreach (var b in buildings)
                    {
                        var track = b as TTrack;
                        if (track != null)
                        {
                            tracks.Add(track);
                        }
                    }
                }
            }

            for (var i = 0; i < tracks.Count; i++)
            {
                var track = tracks[i];
                for (var j = 0; j < track.ConnectionCount; j++)
                {
                    connections.Add((TTrackConnection)track.GetConnection(j));
                }
            }

            return connections;
        }

        private void ToggleSignalBlocksLayer(bool visible)
        {
            var camera = CameraController.Current.Camera;

            if (camera.IsLayerVisible(Layer.SignalBlocks) != visible)
            {
                camera.ToggleLayer(Layer.SignalBlocks, visible);
            }
        }

        private class RailSignalBuilderToolSettings
        {
            /// <summary>
            /// The spacing defaults to 15, and this settings object keeps the value across
            /// activations.
            /// </summary>
            public int Spacing { get; set; } = 15;
        }

        private struct State
        {
            public int AssetId;
            public TrackConnection Connection;
            public bool MultipleMode;
            public int Spacing;
        }
    }
}
