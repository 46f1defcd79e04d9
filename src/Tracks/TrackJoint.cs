/*
 * A connection point on a track. It is stored in track-local space and turned into a world
 * position and direction through the track's transform. CanConnectTo and IsOpposite test how two
 * joints are placed, and GetOtherTrackPosition gives where another track must sit for two joints
 * to meet.
 */
using UnityEngine;
namespace QuateRel.Tracks {
  public class TrackJoint {
    public TrackJoint(Track track, int index, Vector3 localPosition, Vector3 direction, int? connectionIndex, bool connectable) {
      Track = track;
      Index = index;
      _localPosition = localPosition;
      _direction = direction;
      _connectionIndex = connectionIndex;
      Connectable = connectable;
    }

    public bool Connectable { get; private set; }
    public Vector3 Direction {
      get {
        return Track.transform.TransformDirection(_direction);
      }
    }
    public int Index { get; private set; }
    public bool IsConnected {
      get {
        // True only for a connectable joint tied to a connection index whose connection has an
        // outer link.
        return Connectable && _connectionIndex.HasValue && Track.GetConnection(_connectionIndex.Value).IsConnected;
      }
    }
    public Vector3 LocalPosition {
      get {
        // Rotates the local offset without translating it, then adds half the footprint on X and
        // Z.
        return Track.transform.TransformDirection(_localPosition) + 
          new Vector3(Track.Size.X / 2f, 0, Track.Size.Z / 2f);
      }
    }
    /// <summary>
    /// Returns the first other connectable joint in the track's list, or null if there is none.
    /// </summary>
    public TrackJoint NextJoint {
      get {
        foreach (var joint in Track.Joints) {
          if (joint.Connectable && joint.Index != Index) {
            return joint;
          }
        }
        return null;
      }
    }
    public Vector3 Position {
      get {
        return Track.transform.TransformPoint(_localPosition);
      }
    }
    public Track Track { get; private set; }

    /// <summary>
    /// The offset between the joints must match its rounded form within 0.01. The directions must
    /// also be nearly opposite, with a dot product of at most -0.9, so (0,0,1) against (0,0,-1)
    /// passes.
    /// </summary>
    public bool CanConnectTo(TrackJoint joint) {
      var deviation = 0.01f;
      var divergence = 0.1f;
      var localPosition = LocalPosition;
      var otherLocalPosition = joint.LocalPosition;
      var distanceVector = (otherLocalPosition - localPosition).Round();
      if (Vector3.Distance(localPosition + distanceVector, otherLocalPosition) > deviation) {
        return false;
      }
      if (Vector3.Dot(Direction, joint.Direction) > -1 + divergence) {
        return false;
      }
      return true;
    }

    public void DrawGizmos() {
      Color color;
      switch (Index) {
        case 0:
          color = Color.red;
          break;
        case 1: 
          color = Color.green;
          break;
        case 2:
          color = Color.blue;
          break;
        default:
          color = Color.white;
          break;
      }
      Gizmos.color = color;
      GizmosUtils.DrawArrowRay(Position, Direction);
    }

    /// <summary>Get local position of another track which matches to this one.</summary>
    public Xyz GetOtherTrackPosition(TrackJoint otherJoint) {
      // Rounded grid position for the other track that puts its joint on this joint's world
      // position.
      return Xyz.Round(Position - otherJoint.LocalPosition);
    }
    public Xyz GetOtherTrackPosition(Xyz position, TrackJoint otherJoint) {
      return Xyz.Round(GetPosition(position) - otherJoint.LocalPosition);
    }
    public Vector3 GetPosition(Xyz position) {
      return (Vector3) position + LocalPosition;
    }

    public bool IsOpposite(TrackJoint joint) {
      // Stricter than CanConnectTo, since it needs a dot product below -0.99.
      return Vector3.Dot(Direction, joint.Direction) < -0.99f;
    }

    private readonly int? _connectionIndex;
    private readonly Vector3 _direction;
    private readonly Vector3 _localPosition;
  }
}
