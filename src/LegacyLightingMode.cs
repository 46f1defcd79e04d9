/*
 * Lists three lighting modes, with Day at 0 as the default.
 */
namespace QuateRel
{
    public enum LegacyLightingMode
    {
        Day,
        Night,
        Unlit,
    }
}
