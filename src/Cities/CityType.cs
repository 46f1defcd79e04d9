/*
 * Lists three city types, each carrying its localized display name key.
 */
using QuateRel.Localization;

namespace QuateRel.Cities
{
    public enum CityType
    {
        [LocalizedDisplayName("base/city_type_industrial")]
        Industrial,
        [LocalizedDisplayName("base/city_type_tourist")]
        Tourist,
        [LocalizedDisplayName("base/city_type_mixed")]
        Mixed
    }
}
