using QuateRel;
using QuateRel.Game.UI;
using QuateRel.Modding;

namespace ExampleMod
{
    /// <summary>
    /// A setting of its own in the mod's settings window (New game, the mod's settings button).
    /// </summary>
    public class ExampleSettingsMod : SettingsMod
    {
        private static readonly Logger _logger = new Logger("ExampleMod");

        private static bool _exampleSetting;

        protected override void SetDefaults(WorldSettings worldSettings) => _logger.Log("SettingsMod.SetDefaults");

        protected override void SetupSettingsControl(SettingsControl settingsControl, WorldSettings worldSettings)
        {
            _logger.Log("SettingsMod.SetupSettingsControl");
            settingsControl.AddToggle("Example setting", "A setting of the example mod.", () => _exampleSetting, value =>
            {
                _exampleSetting = value;
                _logger.Log("Example setting: " + value);
            });
        }
    }
}
