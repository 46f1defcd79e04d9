using System;
using System.Linq;
using QuateRel.Game.UI;
using QuateRel.Tools;
using QuateRel.Tools.TrackBuilder;
using QuateRel.Tracks.Rails;

namespace QuateRel.UI
{
    /// <summary>
    /// Builder window listing the rails. Besides the track settings it offers the electrification
    /// of new rails once that research is done.
    /// </summary>
    public class RailBuilderWindow : TrackBuilderWindow<RailBuilderTool, Rail, RailBridge, RailTunnel, Direction8>
    {
        private bool _electrificationAvailable;
        private RailElectrificationMode _electrificationMode;

        public static RailBuilderWindow Create()
        {
            return UIManager.Current.CreateWindow<RailBuilderWindow>(FitWindowStrategy.Tile);
        }

        protected override RailBuilderTool CreateTool(Rail track)
        {
            return new RailBuilderTool(track);
        }

        protected override string GetTitle()
        {
            return S.ToolbarRailsBuild;
        }

        protected override void InitializeSettings(SettingsControl settingsControl)
        {
            base.InitializeSettings(settingsControl);

            var tool = (RailBuilderTool)UIManager.Current.Tool;
            if (!tool.ElectrificationAvailable)
            {
                return;
            }

            // The pick writes both the tool and the cached field, so the next dirty check sees no
            // change and skips a rebuild.
            var options = Enum.GetValues(typeof(RailElectrificationMode)).Cast<RailElectrificationMode>()
                .Select(x => new SettingsWindowUpDownItem.Option(TrackBuilderToolHelper.ToDisplayString(x), () => _electrificationMode = tool.ElectrificationMode = x))
                .ToArray();
            settingsControl.AddUpDown(S.RailBuilderWindowElectrification, null, TrackBuilderToolHelper.ToDisplayString(tool.ElectrificationMode), options);
        }

        protected override bool IsSettingsDirty()
        {
            var tool = (RailBuilderTool)UIManager.Current.Tool;
            return base.IsSettingsDirty()
                | Helper.Set(ref _electrificationAvailable, tool.ElectrificationAvailable)
                | Helper.Set(ref _electrificationMode, tool.ElectrificationMode);
        }
    }
}
