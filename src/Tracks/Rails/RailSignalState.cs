/*
 * Signal aspects ordered Green 0, Yellow 1, Red 2.
 */
namespace QuateRel.Tracks.Rails;

public enum RailSignalState
{
    Green,
    Yellow,
    Red
}
