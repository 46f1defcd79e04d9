/*
 * Lists demand warning levels with localized names. All is value 0 and therefore the default, and
 * None is 2.
 */
using QuateRel.Localization;

namespace QuateRel.Game
{
    public enum DemandWarningsLevel
    {
        [LocalizedDisplayName("base/demand_warnings_level_all")]
        All,
        [LocalizedDisplayName("base/demand_warnings_level_supplied_only")]
        SuppliedOnly,
        [LocalizedDisplayName("base/demand_warnings_level_none")]
        None,
    }
}
