/*
 * Lists five difficulty levels, each with a localized display name key, from VeryEasy at 0 to
 * VeryHard at 4. So Normal is 2 and default(Difficulty) is VeryEasy.
 */
using QuateRel.Localization;

namespace QuateRel
{
    public enum Difficulty
    {
        [LocalizedDisplayName("base/difficulty_setting_very_easy")]
        VeryEasy,
        [LocalizedDisplayName("base/difficulty_setting_easy")]
        Easy,
        [LocalizedDisplayName("base/difficulty_setting_normal")]
        Normal,
        [LocalizedDisplayName("base/difficulty_setting_hard")]
        Hard,
        [LocalizedDisplayName("base/difficulty_setting_very_hard")]
        VeryHard
    }
}
