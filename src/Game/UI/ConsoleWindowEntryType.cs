/*
 * Lists console entry types: Info 0, Warning 1 and Error 2.
 */
namespace QuateRel.Game.UI
{
    public enum ConsoleWindowEntryType
    {
        Info,
        Warning,
        Error,
    }
}
