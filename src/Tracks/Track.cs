/*
 * Abstract track building that turns its serialized curves into paths, each with a start and an
 * end TrackConnection, and links those connections to neighbouring tracks of the same type. Awake
 * calls Initialize, which must run before anything reads paths, connections or joints; OnPlaced
 * rebuilds the EvaluateMatrix after the transform moves. Connect makes links when the track is
 * built or restored, and Disconnect removes them during OnRemoving, with neighbours told through
 * OnConnected and OnDisconnected. Write saves the path flip states, Read holds them in a
 * surrogate, and OnRestored applies them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using QuateRel.Audio;
using QuateRel.Buildings;
using QuateRel.Serialization;
namespace QuateRel.Tracks {
  public abstract class Track : Building { 

    /// <summary>
    /// Reads as 0 once the track is built; the stored value only shows while the track is unbuilt.
    /// </summary>
    public int RebuildIndex {
      get {
        return IsBuilt ? 0 : _rebuildIndex;
      }
      set {
        _rebuildIndex = value;
      }
    }

    public RebuildMode RebuildMode { get; set; }

    public List<TrackJoint> Joints { get; private set; } = new List<TrackJoint>();

    public int PathCount => _paths.Length;

    public bool ResetDirectionY {
      get => _resetDirectionY;
      set => _resetDirectionY = value;
    }

    public override Sound BuildSound => R.Audio.BuildSmall.Value;

    public override Sound DemolishSound => R.Audio.DemolitionSmall.Value;

    public virtual bool CanBeRemovedSafe => true;

    public int UnitCount { get; set; }

    /// <summary>
    /// Valid indices run from 0 to PathCount - 1, one path per entry in Curves.
    /// </summary>
    public TrackPath GetPath(int index) {
      return _paths[index];
    }

    [SerializeField]
    private UnityEngine.Vector3 _curveOffset;

    /// <summary>
    /// Used to create EvaluateMatrix.
    /// </summary>
    public UnityEngine.Vector3 CurveOffset {
      get => _curveOffset;
      set => _curveOffset = value;
    }

    [SerializeField]
    private Curve[] _curves;

    public Curve[] Curves {
      get => _curves;
      set => _curves = value;
    }

    /// <summary>
    /// Local-to-world matrix with CurveOffset applied first, rebuilt by InvalidateEvaluateMatrix.
    /// </summary>
    internal UnityEngine.Matrix4x4 EvaluateMatrix;

    protected override void Awake() {
      base.Awake();
      Initialize();
    }

    /// <summary>
    /// Builds one path per curve and two connections per path, stored so path i owns connection 2i
    /// (start) and 2i+1 (end). Each connection's inner connection is the other end of the same
    /// path. For 3 curves this gives 3 paths and 6 connections, with path 1 owning connections 2
    /// and 3. A rebuild replaces every path and connection, so existing outer links are not carried
    /// over.
    /// </summary>
    public virtual void Initialize() {
      _paths = new TrackPath[Curves.Length];
      _connections = new TrackConnection[Curves.Length * 2];
      for (var i = 0; i < Curves.Length; i++) {
        var curve = Curves[i];
        var path = CreatePath();
        var startConnection = CreateConnection();
        var endConnection = CreateConnection();
        path.Initialize(i, this, curve, startConnection, endConnection);
        _paths[i] = path;
        var startConnectionIndex = i * 2;
        startConnection.Initialize(startConnectionIndex, this, path, endConnection, true);
        _connections[startConnectionIndex] = startConnection;
        var endConnectionIndex = i * 2 + 1;
        endConnection.Initialize(endConnectionIndex, this, path, startConnection, false);
        _connections[endConnectionIndex] = endConnection;
      }
      // Joints are cleared before the subclass fills them, so calling Initialize again does not
      // duplicate them.
      Joints.Clear();
      GetJoints(Joints);
      InvalidateEvaluateMatrix();
    }

    private void InvalidateEvaluateMatrix() {
      // CurveOffset is applied in the track's local space, before the transform's rotation and
      // position, so this must be recomputed whenever the transform changes.
      EvaluateMatrix = transform.localToWorldMatrix * UnityEngine.Matrix4x4.Translate(CurveOffset);
    }

    protected virtual TrackConnection CreateConnection() {
      return new TrackConnection();
    }

    protected virtual TrackPath CreatePath() {
      return new TrackPath();
    }

    protected abstract void GetJoints(List<TrackJoint> result);

    public int ConnectionCount => _connections.Length;

    public TrackConnection GetConnection(int index) {
      return _connections[index];
    }

    /// <summary>
    /// Returns true as soon as any outer link of any of this track's connections belongs to the
    /// given track, and false if none does.
    /// </summary>
    public bool IsConnected(Track track) {
      for (var i = 0; i < ConnectionCount; i++) {
        var outerConnections = GetConnection(i).OuterConnections;
        for (var j = 0; j < outerConnections.Count; j++) {
          if (outerConnections[j].Track == track) {
            return true;
          }
        }
      }
      return false;
    }


    /// <summary>
    /// Returns 0 when there are no curves.
    /// </summary>
    public float GetMaxCurveLength() {
      var length = 0f;
      for (int i = 0, n = Curves.Length; i < n; i++) {
        length = Mathf.Max(length, Curves[i].Length);
      }
      return length;
    }

    public override void OnDrawGizmos() {
      base.OnDrawGizmos();
      if (DebugSettings.TrackPaths) {
        for (var i = 0; i < PathCount; i++) {
          GetPath(i).DrawGizmos(Color.green, Color.red);
        }
      }
      if (DebugSettings.TrackPathsSimplified) {
        for (var i = 0; i < PathCount; i++) {
          var path = GetPath(i);
          var pos1 = path.Connection1.Position;
          var pos2 = path.Connection2.Position;
          var mid = (pos1 + pos2) / 2;
          // Swaps the ends so the green half always starts at the path's start end, whichever
          // connection is stored as Connection1.
          if (!path.Connection1.IsStart) {
            Helper.Swap(ref pos1, ref pos2);
          }
          Gizmos.color = Color.green;
          Gizmos.DrawLine(pos1, mid);
          Gizmos.color = Color.red;
          Gizmos.DrawLine(mid, pos2);
        }
      }
      if (DebugSettings.TrackConnections) {
        for (var i = 0; i < ConnectionCount; i++) {
          var connection = GetConnection(i);
          // Start ends are green; end ends are red and drawn half transparent while unconnected.
          // The two kinds use different cube sizes, 0.09 and 0.11.
          Gizmos.color = connection.IsStart ? Color.green : Color.red.WithAlpha(connection.IsConnected ? 1 : 0.5f);
          if (connection.IsConnected) {
            Gizmos.DrawCube(connection.Position, Vector3.one * (connection.IsStart ? 0.09f : 0.11f));
          } else {
            Gizmos.DrawWireCube(connection.Position, Vector3.one * (connection.IsStart ? 0.09f : 0.11f));
          }
          // Draws the outward direction a quarter unit long, since Direction is normalized.
          Gizmos.DrawLine(connection.Position, connection.Position + connection.Direction / 4);
        }
      }
      if (DebugSettings.TrackJoints) {
        foreach (var joint in Joints) {
          joint.DrawGizmos();
        }
      }
      if (DebugSettings.TrackUnits) {
        for (var i = 0; i < PathCount; i++) {
          var path = GetPath(i);
          if (path.UnitCount > 0) {
            // Each unit adds 0.25 to the bar height, and the raise by half the height keeps the
            // bar's bottom on the path. For example, 3 units give a 0.75 bar centred 0.375 above
            // each end.
            const float tileHeight = 0.25f;
            var unitHeight = path.UnitCount * tileHeight;
            Gizmos.color = Color.red;
            var start = path.Evaluate(0) + new Vector3(0, unitHeight / 2, 0);
            var end = path.Evaluate(1) + new Vector3(0, unitHeight / 2, 0);
            Gizmos.DrawLine(start, end);
            Gizmos.DrawWireCube(start, new Vector3(0.1f, unitHeight, 0.1f));
            Gizmos.DrawWireCube(end, new Vector3(0.1f, unitHeight, 0.1f));
          }
        }
      }
    }

    public override void OnPlaced() {
      base.OnPlaced();
      InvalidateEvaluateMatrix();
    }

    protected internal override void OnBuiltOrRestored() {
      base.OnBuiltOrRestored();
      // OnRemoving undoes this registration only when the track is built.
      LazyManager<TrackJointManager>.Current.Register(this);
    }

    public virtual void OnPathFlipped() {}

    /// <summary>
    /// Notifies every unit on every path, then unlinks from the neighbours and unregisters from the
    /// joint manager.
    /// </summary>
    public override void OnRemoving() {
      for (var i = 0; i < PathCount; i++) {
        var path = GetPath(i);
        // The units are copied first, so the loop still reaches each one even if OnTrackRemoved
        // changes the path's unit list.
        using (var units = PooledList<TrackUnit>.Take()) {
          for (var j = 0; j < path.UnitCount; j++) {
            units.Add(path.GetUnit(j));
          }
          for (var j = 0; j < units.Count; j++) {
            units[j].OnTrackRemoved();
          }
        }
      }
      Disconnect();
      if (IsBuilt) {
        LazyManager<TrackJointManager>.Current.Unregister(this);
      }
    }

    /// <summary>
    /// An unbuilt track skips the base removal. It calls Release and removes its children from last
    /// to first, so a removal that shrinks the child list does not skip any child.
    /// </summary>
    public override void Remove(bool destroy = true) {
      if (!IsBuilt) {
        Release();
        for (var i = ChildrenCount - 1; i >= 0; i--) {
          GetChild(i).Remove(destroy);
        }
        return;
      }
      base.Remove(destroy);
    }
    protected abstract void Release();

    protected internal override void Restore(Xyz position, int id) {
      base.Restore(position, id);
      // Links to the neighbours again after the base restore.
      Connect();
    }

    protected internal override void Write(StateBinaryWriter writer) {
      base.Write(writer);
      // Saves RebuildMode, then one flip flag per path in path order. Read must take them in the
      // same order.
      writer.WriteInt((int) RebuildMode);
      writer.WriteBoolArray(_paths.Select(x => x.IsFlipped).ToArray());
    }

    protected internal override void Read(StateBinaryReader reader) {
      base.Read(reader);
      RebuildMode = (RebuildMode) reader.ReadInt();
      // The flags are held until OnRestored, which applies them to the paths.
      _surrogate = new Surrogate { Flipped = reader.ReadBoolArray() };
    }

    private class Surrogate {
      public bool[] Flipped { get; set; }
    }

    private Surrogate _surrogate;

    /// <summary>
    /// Requires Read to have run first, and each flag index must be a valid path index. The
    /// surrogate is dropped afterwards, so another call needs another Read.
    /// </summary>
    protected internal override void OnRestored() {
      base.OnRestored();
      for (var i = 0; i < _surrogate.Flipped.Length; i++) {
        GetPath(i).IsFlipped = _surrogate.Flipped[i];
      }
      OnPathFlipped();
      _surrogate = null;
    }

    protected override void OnBuilt() {
      Connect();
    }

    /// <summary>
    /// Links each connection to every neighbour connection that lies within 0.1 units and points
    /// nearly the opposite way, meaning a dot product of at most -0.9, about 26° off exactly
    /// opposite. For example, directions (1,0,0) and (-1,0,0) give -1 and link. Each link is stored
    /// on both sides, and both tracks get OnConnected once per link made.
    /// </summary>
    private void Connect() {
      var tracks = TrackHelper.GetTracksToConnect(this);
      for (var i = 0; i < tracks.Count; i++) {
        var track = tracks[i];
        for (var j = 0; j < ConnectionCount; j++) {
          var c1 = GetConnection(j);
          for (var k = 0; k < track.ConnectionCount; k++) {
            var c2 = track.GetConnection(k);
            if (Vector3.Distance(c1.Position, c2.Position) > 0.1f
              || Vector3.Dot(c1.Direction, c2.Direction) > -0.9f
            ) {
              continue;
            }
            // A link already present on either side throws instead of being added twice.
            if (c1.OuterConnections.Contains(c2)
              || c2.OuterConnections.Contains(c1)
            ) {
              throw new InvalidOperationException("Incorrect connection.");
            }
            c1.OuterConnections.Add(c2);
            c2.OuterConnections.Add(c1);
            c1.Track.OnConnected();
            c2.Track.OnConnected();
          }
        }
      }
    }

    /// <summary>
    /// Removes this track's connections from each neighbour's list and collects each neighbour
    /// once, then clears its own lists. Neighbours get OnDisconnected only after every link is
    /// gone, and this track itself is not notified.
    /// </summary>
    private void Disconnect() {
      using (var tracksToDisconnect = PooledUniqueList<Track>.Take()) {
        for (var i = 0; i < ConnectionCount; i++) {
          var connection = GetConnection(i);
          for (var j = 0; j < connection.OuterConnections.Count; j++) {
            var outerConnection = connection.OuterConnections[j];
            outerConnection.OuterConnections.Remove(connection);
            tracksToDisconnect.Add(outerConnection.Track);
          }
          connection.OuterConnections.Clear();
        }
        for (var i = 0; i < tracksToDisconnect.Count; i++) {
          tracksToDisconnect[i].OnDisconnected();
        }
      
      }
    }

    public void SetBodyTint(Color? color) {
      SetTint(GetComponent<Renderer>(), color, false);
    }

    protected virtual void OnConnected() {}

    protected virtual void OnDisconnected() {}

    /// <summary>
    /// Sets every path to the same flip state and does not call OnPathFlipped.
    /// </summary>
    public void SetIsFlipped(bool isFlipped) {
      foreach (var path in _paths) {
        path.IsFlipped = isFlipped;
      }
    }

    /// <summary>
    /// The array index equals TrackConnection.Index: 2i is the start of path i and 2i+1 its end.
    /// </summary>
    private TrackConnection[] _connections;

    [SerializeField]
    private bool _resetDirectionY;

    private int _rebuildIndex;

    private TrackPath[] _paths;

  }
}
