/*
 * Lists three URL opening modes; Auto is 0 and so the default.
 */
namespace QuateRel
{
    public enum OpenUrlMode
    {
        Auto,
        Internal,
        External,
    }
}
