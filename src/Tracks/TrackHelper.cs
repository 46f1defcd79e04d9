/*
 * Finds the connection on a track that lies closest to a ray or a point, and gathers the
 * neighbouring tracks that Track.Connect tries to link with.
 */
using System.Collections.Generic;
using UnityEngine;
using QuateRel.Buildings;
namespace QuateRel.Tracks {
  public static class TrackHelper {
    /// <summary>
    /// Picks the connection nearest the ray's infinite line; the cross product length is the
    /// perpendicular distance because Unity keeps Ray.direction normalized. Ties go to the later
    /// connection, and the result is null when there are no connections.
    /// </summary>
    public static TrackConnection GetConnection(this Track track, Ray ray, Vector3 offset = default) {
      TrackConnection result = null;
      var closestCross = float.MaxValue;
      for (var i = 0; i < track.ConnectionCount; i++) {
        var connection = track.GetConnection(i);
        var cross = Vector3.Cross(ray.direction, connection.GetPosition(offset) - ray.origin).magnitude;
        if (cross <= closestCross) {
          closestCross = cross;
          result = connection;
        }
      }
      return result;
    }

    /// <summary>
    /// Returns the nearest connection whose IsConnected equals isConnected, or null when none
    /// matches.
    /// </summary>
    public static TrackConnection GetConnection(Track track, Vector3 point, bool isConnected, Vector3 offset = default) {
      TrackConnection result = null;
      var closestDistance = float.MaxValue;
      for (var i = 0; i < track.ConnectionCount; i++) {
        var connection = track.GetConnection(i);
        var distance = Vector3.Distance(connection.GetPosition(offset), point);
        if (distance <= closestDistance && connection.IsConnected == isConnected) {
          closestDistance = distance;
          result = connection;
        }
      }
      return result;
    }

    /// <summary>
    /// Scans a box one cell larger than the footprint on every side. Size (2,1,2) at the origin
    /// covers x and z from -1 to 2 and y from -1 to 1, which is 48 cells. Only components of this
    /// track's runtime type or a type derived from it count, and each is added once.
    /// </summary>
    public static List<Track> GetTracksToConnect(Track track) {
      var result = new List<Track>();
      var type = track.GetType();
      var position = track.Position;
      var size = track.Size;
      for (var x = position.X - 1; x <= position.X + size.X; x++) {
        for (var y = position.Y - 1; y <= position.Y + size.Y; y++) {
          for (var z = position.Z - 1; z <= position.Z + size.Z; z++) {
            using (var buildings = PooledList<Building>.Take()) {
              Manager<WorldManager>.Current.GetBuildingList(new Xyz(x, y, z), buildings);
              for (var i = 0; i < buildings.Count; i++) {
                if (!(buildings[i].GetComponent(type) is Track otherTrack)
                    || otherTrack == track
                    || result.Contains(otherTrack)
                ) {
                  continue;
                }
                result.Add(otherTrack);
              }
            }
          }
        }
      }
      return result;
    }
  }
}
