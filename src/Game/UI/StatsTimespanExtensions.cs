/*
 * Reads a time-span counter's value for a stats timespan.
 */
namespace QuateRel.Game.UI
{
    public static class StatsTimespanExtensions
    {
        /// <summary>
        /// Last30Days maps to Sum(0) and Lifetime to the counter's Lifetime value. Any other enum
        /// value throws InvalidEnumArgumentException.
        /// </summary>
        public static T GetValue<T>(this TimeSpanCounter<T> counter, StatsTimespan timespan)
        {
            switch (timespan)
            {
                case StatsTimespan.Last30Days:
                    return counter.Sum(0);
                case StatsTimespan.Lifetime:
                    return counter.Lifetime;
                default:
                    throw new System.ComponentModel.InvalidEnumArgumentException();
            }
        }
    }
}
