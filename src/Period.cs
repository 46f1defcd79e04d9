/*
 * Lists week, month and year periods, with Week at 0.
 */
namespace QuateRel
{
    public enum Period
    {
        Week,
        Month,
        Year,
    }
}
