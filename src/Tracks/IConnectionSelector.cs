/*
 * Picks a track connection given a connection and two indices.
 */
namespace QuateRel.Tracks;

public interface IConnectionSelector
{
    TrackConnection SelectConnection(TrackConnection connection, int connectionIndex, int connectionIndex2);
}
