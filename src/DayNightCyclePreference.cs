/*
 * Lists the day-night cycle settings with localized names; Auto is 0 and so the default value.
 */
using QuateRel.Localization;

namespace QuateRel
{
    public enum DayNightCyclePreference
    {
        [LocalizedDisplayName("base/setting_day_night_cycle_auto")]
        Auto,
        [LocalizedDisplayName("base/setting_day_night_cycle_day")]
        Day,
        [LocalizedDisplayName("base/setting_day_night_cycle_night")]
        Night,
    }
}
