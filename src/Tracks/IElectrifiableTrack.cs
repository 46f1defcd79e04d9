/*
 * Reports whether a track carries electrification; read-only for callers.
 */
namespace QuateRel.Tracks;

public interface IElectrifiableTrack
{
    bool Electrified { get; }
}
