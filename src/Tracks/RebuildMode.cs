/*
 * Rebuild modes with many aliases over the three values 0, 1, 2.
 */
namespace QuateRel.Tracks;

public enum RebuildMode
{
    Default,
    Handle,
    Immutable,
    Mutable = Handle,
    NoHandle = Default,
    Replace = Default,
    ReplaceSameAsset = Handle,
    ThisAndConnection = Handle,
    ThisOnly = Default
}
