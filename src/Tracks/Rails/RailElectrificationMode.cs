/*
 * Rail electrification side; Disabled aliases None (0), the default.
 */
namespace QuateRel.Tracks.Rails;

public enum RailElectrificationMode
{
    None,
    Right,
    Left,
    Disabled = None
}
