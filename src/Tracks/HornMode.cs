namespace QuateRel.Tracks;

/// <summary>
/// Horn audibility scope: none, nearby only, or everywhere.
/// </summary>
public enum HornMode
{
    None,
    Local,
    Global
}
