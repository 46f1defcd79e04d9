/*
 * Lists Day at 0 and Night at 1.
 */
namespace QuateRel
{
    public enum TimeOfDay
    {
        Day,
        Night,
    }
}
