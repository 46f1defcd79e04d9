namespace QuateRel.Tracks;

/// <summary>
/// Controls how an existing track piece may be rebuilt.
/// </summary>
public enum RebuildMode
{
    Default,
    Handle,
    Immutable
}
