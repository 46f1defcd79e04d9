/*
 * Lists two foreground choices, Light at 0 and Dark at 1.
 */
namespace QuateRel
{
    public enum ContrastForeground
    {
        Light,
        Dark
    }
}
