/*
 * One end of a TrackPath. It gives the end's position and outward direction, evaluates the path
 * with t measured from this end, and keeps links to other tracks' ends in OuterConnections.
 * Flipping the path swaps which end counts as the start, and every value here follows IsStart.
 */
using System.Collections.Generic;
using UnityEngine;
namespace QuateRel.Tracks {
  public class TrackConnection {
    /// <summary>
    /// Dot product of the tangents at both ends, clamped to 0.7..1. A straight path gives 1, and
    /// any bend that turns more than about 46° gives 0.7.
    /// </summary>
    public float Difficulty {
      get {
        var tangent1 = EvaluateTangent(0);
        var tangent2 = EvaluateTangent(1);
        return Mathf.Clamp(Vector3.Dot(tangent1, tangent2), 0.7f, 1);
      }
    }    
    public Vector3 Direction {
      // Points from just inside the path out through this end.
      get { return (Position - Evaluate(0.001f)).WithY(0, Track.ResetDirectionY).normalized; }
    }
    public int Index { get; private set; }
    public TrackConnection InnerConnection { get; protected set; }
    public bool IsConnected {
      get {
        return OuterConnections.Count > 0;
      }
    }
    public bool IsStart {
      // Flipping the path inverts which end is the start.
      get { return _isStart ^ _path.IsFlipped; }
    }
    public float Length { // Total length of path.
      get {
        return Path.Curve.Length;
      }
    }
    public int OuterConnectionCount {
      get { return OuterConnections.Count; }
    }

    /// <summary>List of all connections at this end.</summary>
    public List<TrackConnection> OuterConnections { get; private set; }
    public TrackPath Path {
      get { return _path; }
      private set { _path = value; }
    }
    public Vector3 Position {
      get { return Path.Evaluate(IsStart ? 0 : 1); }
    }
    public Vector3 RoundedHorizontalDirection {
      get {
        var result = (Position - Evaluate(0.001f)).ResetY();
        result = result.normalized.Round();
        return result.normalized;
      }
    }
    public Track Track { get; private set; }

    public Vector3 Evaluate(float t) {
      // t = 0 is this end and t = 1 the other end, whichever one is the path's start.
      return _path.Evaluate(IsStart ? t : 1 - t);
    }
    public Vector3 EvaluateRight(float t) {
      return Vector3.Cross(Vector3.up, EvaluateTangent(t)).normalized;
    }
    public Vector3 EvaluateTangent(float t) {
      var offset = .001f;
      // Central difference over 0.001 on either side, pointing from this end into the path.
      return (Evaluate(t + offset) - Evaluate(t - offset)).normalized;
    }
    public TrackConnection GetOuterConnection(int index) {
      return OuterConnections[index];
    }
    public Vector3 GetPosition(Vector3 offset) {
      return Position + offset;
    }
    /// <summary>Used only by Track.</summary>
    public void Initialize(int index, Track track, TrackPath path, TrackConnection innerConnection, bool isStart) {
      if (track == null || path == null || innerConnection == null) {
        throw new System.ArgumentNullException();
      }
      _isStart = isStart;
      Index = index;
      Track = track;
      Path = path;
      InnerConnection = innerConnection;
      // Creates a fresh list, so initializing again drops all existing links.
      OuterConnections = new List<TrackConnection>();
    }
    /// <summary>
    /// Get's T on Path by World Position.
    /// </summary>
    public float InverseEvaluate(Vector3 worldPoint) {
      // Turns the path's t into this end's frame, so the result uses the same t as Evaluate.
      var value = Path.InverseEvaluate(worldPoint);
      if (!IsStart) {
        return 1 - value; // Return as if it faces Connect1. 
      }
      return value;
    }
    public override string ToString() {
      return Track != null ?
        $"{Index} {Track.Id} {Track.Rotation} {Track.transform.name}" :
        base.ToString();
    }
    private bool _isStart;
    private TrackPath _path;
  }
}
