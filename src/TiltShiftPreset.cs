/*
 * Lists three tilt-shift presets with localized names; None is 0 and so the default.
 */
using QuateRel.Localization;

namespace QuateRel
{
    public enum TiltShiftPreset
    {
        [LocalizedDisplayName("base/tiltshift_preset_none")]
        None,
        [LocalizedDisplayName("base/tiltshift_preset_default")]
        Default,
        [LocalizedDisplayName("base/tiltshift_preset_strong")]
        Strong,
    }
}
