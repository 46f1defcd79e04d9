/*
 * Selects tracks from the chunk around a target: either all of them, or only the roughly 10-unit
 * part that holds the target. The selector fills an ordered connection list, ResolveLoop cuts it
 * at a loop, and running lengths along that list decide the part.
 */
using System.Collections.Generic;
using UnityEngine;
using QuateRel.Serialization;
namespace QuateRel.Tracks {
  public static class TrackChunkSelectionHelper {
    public static void Select<TTrack>(TTrack target, UniqueList<TTrack> targets, TrackNodeSelector<Track> trackNodeSelector, bool greedyMode)
      where TTrack : Track {
      using (var list = PooledList<TrackConnection>.Take()) {
        trackNodeSelector.Select(target, list); // Get all tracks in the chunk
        ResolveLoop(list); // If tracks are only linked by both ends -> break start

        if (greedyMode) { // If greedy -> Add all tracks
          for (var i = 0; i < list.Count; i++) {
            targets.Add((TTrack) list[i].Track);
          }
          return;
        }
        var offset = 0f;// Offset until the target track
        var length = 0f;
        for (var i = 0; i < list.Count; i++) {
          var connection = list[i];
          if (connection.Track == target) {
            offset = length;
          }
          length += connection.Length;
        }

        // Splits the total length into equal parts close to 10 long, with at least one part. For a
        // length of 32 this gives 3 parts of about 10.67, and a target starting at 12 falls in
        // part 1, which covers 10.67 to 21.33.
        var chunkCount = Mathf.Max(Mathf.RoundToInt(length / 10), 1);
        var chunkSize = length / chunkCount;
        var index = Mathf.FloorToInt(offset / chunkSize);
        var min = chunkSize * index;
        var max = chunkSize * (index + 1);
        var lengthPassed = 0f;
        for (var i = 0; i < list.Count; i++) {
          var connection = list[i];
          // A track is taken when its start along the list falls in the part, even if it runs past
          // the part's end.
          if (lengthPassed >= min && lengthPassed < max) {
            targets.Add((TTrack) connection.Track);
          }
          lengthPassed += connection.Length;
        }
      }
    }

    /// <summary>
    /// At the first position whose neighbours belong to the same track, the list is rebuilt from
    /// that position and stops when a track repeats. Only that first match is handled.
    /// </summary>
    private static void ResolveLoop(List<TrackConnection> connections) {
      for (var i = 0; i < connections.Count; i++) {
        if (connections.CycleGet(i - 1).Track == connections.CycleGet(i + 1).Track) {
          using (var list = PooledList<TrackConnection>.Take())
          using (var tracks = PooledHashSet<Track>.Take()) {
            for (var j = 0; j < connections.Count; j++) {
              var connection = connections[(i + j) % connections.Count];
              if (!tracks.Add(connection.Track)) {
                break;
              }
              list.Add(connection);
            }
            connections.Clear();
            connections.AddRange(list);
            break;
          }
        }
      }
    }
  }
}
