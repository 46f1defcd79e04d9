using System;
using System.Linq;
using QuateRel.Game.UI;
using QuateRel.Tools.Builder;
using QuateRel.Tracks.Rails;

namespace QuateRel.UI
{
    /// <summary>
    /// Builder window listing the rail stations, with the length and width of the station to
    /// place in its settings. Create opens it with the Tile fit strategy.
    /// </summary>
    public class RailStationBuilderWindow : BuilderWindow
    {
        private int _length;
        private RailStationBuilderTool _tool;
        private int _width;

        public static RailStationBuilderWindow Create()
        {
            return UIManager.Current.CreateWindow<RailStationBuilderWindow>(FitWindowStrategy.Tile);
        }

        protected override Type[] GetBuildingTypes()
        {
            return new[] { typeof(RailStation) };
        }

        protected override string GetTitle()
        {
            return S.ToolbarRailsStations;
        }

        protected override void InitializeSettings(SettingsControl settingsControl)
        {
            base.InitializeSettings(settingsControl);
            if (!(UIManager.Current.Tool is RailStationBuilderTool tool))
            {
                return;
            }

            // The picks write both the tool and the cached fields, so the next dirty check sees no
            // change and skips a rebuild.
            var lengthOptions = Enumerable.Range(tool.MinLength, tool.MaxLength - tool.MinLength + 1)
                .Select(x => new SettingsWindowUpDownItem.Option(x.ToString(), () => _length = tool.Length = x))
                .ToArray();
            settingsControl.AddUpDown(S.RailStationBuilderWindowLength, null, tool.Length.ToString(), lengthOptions);

            var widthOptions = Enumerable.Range(tool.MinWidth, tool.MaxWidth - tool.MinWidth + 1)
                .Select(x => new SettingsWindowUpDownItem.Option(x.ToString(), () => _width = tool.Width = x))
                .ToArray();
            settingsControl.AddUpDown(S.RailStationBuilderWindowWidth, null, tool.Width.ToString(), widthOptions);
        }

        /// <summary>
        /// The hotkeys change length and width too, so the rows follow the tool.
        /// </summary>
        protected override bool IsSettingsDirty()
        {
            if (!(UIManager.Current.Tool is RailStationBuilderTool tool))
            {
                return base.IsSettingsDirty();
            }
            return base.IsSettingsDirty()
                | Helper.Set(ref _tool, tool)
                | Helper.Set(ref _length, tool.Length)
                | Helper.Set(ref _width, tool.Width);
        }
    }
}
