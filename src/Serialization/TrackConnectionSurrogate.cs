/*
 * Stores a track connection as a building id plus a connection index, so it can be serialized as
 * two ints and turned back into the live connection later.
 */
using UnityEngine;
using QuateRel.Tracks;

namespace QuateRel.Serialization
{
public class TrackConnectionSurrogate
{
  public int ConnectionIndex { get; set; }

  public int TrackId { get; set; }

  public static TrackConnection FindTrackConnection(
    TrackConnectionSurrogate surrogate,
    bool nullable = false)
  {
    // Resolves through BuildingManager. If the id is not a Track, the result is null, with a
    // warning logged unless nullable is set.
    if (LazyManager<QuateRel.Buildings.BuildingManager>.Current.FindById(surrogate.TrackId) is QuateRel.Tracks.Track track)
      return track.GetConnection(surrogate.ConnectionIndex);
    if (!nullable)
      Debug.LogWarning("Track not found");
    return null;
  }

  public static TrackConnectionSurrogate FromTrackConnection(TrackConnection trackConnection)
  {
    return new TrackConnectionSurrogate()
    {
      TrackId = trackConnection?.Track.Id ?? 0,
      ConnectionIndex = trackConnection?.Index ?? 0
    };
  }
}
}
