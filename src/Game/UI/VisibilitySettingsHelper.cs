/*
 * Decides whether an indicator is shown: in Alt mode its value needs the Alt flag, otherwise the
 * Common flag, so a value with only Alt set shows just while Alt mode is on.
 */
namespace QuateRel.Game.UI
{
    public static class VisibilitySettingsHelper
    {
        public static bool IsVisible(this VisibilitySettingValue value)
        {
            if (LazyManager<VisibilitySettings>.Current.Alt)
            {
                return (value & VisibilitySettingValue.Alt) == VisibilitySettingValue.Alt;
            }

            return (value & VisibilitySettingValue.Common) == VisibilitySettingValue.Common;
        }
    }
}
