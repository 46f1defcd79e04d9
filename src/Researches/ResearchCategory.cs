/*
 * Lists four research categories, from White at 0 through Blue at 3.
 */
namespace QuateRel.Researches
{
    public enum ResearchCategory
    {
        White,
        Red,
        Green,
        Blue
    }
}
