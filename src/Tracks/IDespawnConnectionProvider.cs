/*
 * Provides the track connection that a vehicle despawns at.
 */
namespace QuateRel.Tracks;

public interface IDespawnConnectionProvider
{
    TrackConnection DespawnConnection { get; }
}
