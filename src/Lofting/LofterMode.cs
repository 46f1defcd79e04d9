/*
 * Lists four lofter modes; Instance aliases Repeat, value 0.
 */
namespace QuateRel.Lofting
{
    public enum LofterMode
    {
        Repeat,
        Bend,
        Loft,
        LoftUnoptimized,
        Instance = Repeat
    }
}
