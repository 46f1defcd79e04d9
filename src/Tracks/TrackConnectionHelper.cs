/*
 * Tells whether a connection is the despawn connection of its track's parent, if that parent
 * implements IDespawnConnectionProvider.
 */
namespace QuateRel.Tracks {
  public static class TrackConnectionHelper {
    public static bool IsDespawnConnection(TrackConnection connection) {
      var despawnConnectionProvider = connection.Track.Parent as IDespawnConnectionProvider;
      return despawnConnectionProvider != null && despawnConnectionProvider.DespawnConnection == connection;
    }
  }
}
