/*
 * Base for mods that set default world settings and fill a pack's settings control; both hooks do
 * nothing by default.
 */
using QuateRel.Game.UI;

namespace QuateRel.Modding
{
    public abstract class SettingsMod
    {
        protected internal virtual void SetDefaults(WorldSettings worldSettings) { }

        protected internal virtual void SetupSettingsControl(SettingsControl settingsControl, WorldSettings worldSettings) { }
    }
}
