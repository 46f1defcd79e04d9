/*
 * Lists five noise output modes, with Default at 0.
 */
namespace QuateRel
{
    public enum NoiseOutputMode
    {
        Default,
        PowerIn,
        PowerOut,
        PowerInOut,
        PowerOutIn,
    }
}
