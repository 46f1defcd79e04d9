/*
 * Lists two reporting levels, Default at 0 and Verbose at 1.
 */
namespace QuateRel
{
    public enum ReportOperationLevel
    {
        Default,
        Verbose,
    }
}
