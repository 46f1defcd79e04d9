/*
 * Lists five grades from Awful at 0 to Excellent at 4, each tied to a localized display name key,
 * so numeric order follows the listed order.
 */
using QuateRel.Localization;

namespace QuateRel.Game.UI
{
    public enum CityWindowOverviewTabGrade
    {
        [LocalizedDisplayName("base/city_grade_awful")]
        Awful,
        [LocalizedDisplayName("base/city_grade_bad")]
        Bad,
        [LocalizedDisplayName("base/city_grade_average")]
        Average,
        [LocalizedDisplayName("base/city_grade_good")]
        Good,
        [LocalizedDisplayName("base/city_grade_excellent")]
        Excellent,
    }
}
