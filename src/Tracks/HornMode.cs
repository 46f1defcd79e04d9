namespace QuateRel.Tracks;

/// <summary>
/// Horn audibility scope: none, nearby only, or everywhere.
/// </summary>
public enum HornMode
{
    None,
    Local,
    Global,
    // Names the UI reads: silent is no horn, the short horn plays from the vehicle only, the
    // long or train horn is heard everywhere.
    Silent = None,
    Short = Local,
    Long = Global,
    Train = Global
}
