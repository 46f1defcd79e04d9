namespace QuateRel.Game.UI
{
    /// <summary>
    /// How a device header's progress bar looks: hidden (None), stalled (Idle) or running
    /// (InProgress).
    /// </summary>
    public enum ProgressAppearance
    {
        None,
        Idle,
        InProgress
    }
}
