/*
 * Provides a generic builder window base for track buildings whose settings panel mirrors the
 * active track builder tool. IsSettingsDirty snapshots the tool's mode, assets and cursor-height
 * state into fields and reports when any of them changed. InitializeSettings builds buttons,
 * dropdowns and an up-down control from that state. Each control writes back to the tool, and the
 * dropdowns and up-down also write to the matching cached field.
 */
using System;
using System.Linq;
using QuateRel;
using QuateRel.Buildings;
using QuateRel.Game.UI;
using QuateRel.Localization;
using QuateRel.Recipes;
using QuateRel.Tools.TrackBuilder;
using QuateRel.Tracks;
using QuateRel.UI;

namespace QuateRel.UI
{
    public abstract class TrackBuilderWindow<TTrackBuilderTool, TTrack, TTrackBridge, TTrackTunnel, TDirection> :
        BuilderWindow
        where TTrackBuilderTool : TrackBuilderTool<TTrack, TTrackBridge, TTrackTunnel, TDirection>
        where TTrack : Track
        where TTrackBridge : TrackBridge
        where TTrackTunnel : TrackTunnel
    {
        private TTrackBridge _bridgeAsset;
        private int _bridgeAssetsCount;
        private bool _canGetCursorHeight;
        private bool _canSetCursorHeight;
        private int _cursorHeight;
        private TrackBuilderToolMode _mode;
        private TTrackBuilderTool _tool;
        private TTrack _trackAsset;
        private TTrackTunnel _tunnelAsset;
        private int _tunnelAssetsCount;

        protected TrackBuilderWindow()
        {
        }

        /// <summary>
        /// Subclasses build the concrete tool for the chosen track asset.
        /// </summary>
        protected abstract TTrackBuilderTool CreateTool(TTrack track);

        protected override ITool CreateTool(BuilderWindowItem item)
        {
            // The cast assumes the item's recipe building is a TTrack; any other building throws
            // InvalidCastException.
            return CreateTool((TTrack)GetRecipeByItem(item).Building);
        }

        protected override Type[] GetBuildingTypes()
        {
            return new[] { typeof(TTrack) };
        }

        protected override string GetTitle()
        {
            return S.ToolbarRoads;
        }

        protected override void InitializeSettings(SettingsControl settingsControl)
        {
            base.InitializeSettings(settingsControl);

            // This cast throws if the active tool is not a TTrackBuilderTool.
            var tool = (TTrackBuilderTool)UIManager.Current.Tool;

            // In Default mode, buttons for entering bridge or tunnel mode appear only when assets
            // of that kind exist. In those modes, the same row offers Cancel back to Default.
            if (tool.Mode == TrackBuilderToolMode.Default)
            {
                if (tool.BridgeAssets.Count > 0)
                {
                    settingsControl.AddButton(S.TrackBuilderWindowBridge, null, S.TrackBuilderWindowBuild, x => tool.Mode = TrackBuilderToolMode.Bridge);
                }

                if (tool.TunnelAssets.Count > 0)
                {
                    settingsControl.AddButton(S.TrackBuilderWindowTunnel, null, S.TrackBuilderWindowBuild, x => tool.Mode = TrackBuilderToolMode.Tunnel);
                }
            }

            if (tool.Mode == TrackBuilderToolMode.Bridge)
            {
                settingsControl.AddButton(S.TrackBuilderWindowBridge, null, S.Cancel, x => tool.Mode = TrackBuilderToolMode.Default);

                if (tool.BridgeAsset != null)
                {
                    // Picking an option sets both the tool's asset and the cached _bridgeAsset, so
                    // the next IsSettingsDirty does not report that pick as a change.
                    var options = tool.BridgeAssets.ToList().Select(x => new SettingsWindowDropdownItem.Option(x.DisplayName, () => _bridgeAsset = tool.BridgeAsset = x)).ToArray();
                    settingsControl.AddDropdown(S.TrackBuilderWindowType, null, tool.BridgeAsset.DisplayName, options);
                }
            }

            if (tool.Mode == TrackBuilderToolMode.Tunnel)
            {
                settingsControl.AddButton(S.TrackBuilderWindowTunnel, null, S.Cancel, x => tool.Mode = TrackBuilderToolMode.Default);

                if ((bool)tool.TunnelAsset)
                {
                    var options = tool.TunnelAssets.ToList().Select(x => new SettingsWindowDropdownItem.Option(x.DisplayName, () => _tunnelAsset = tool.TunnelAsset = x)).ToArray();
                    settingsControl.AddDropdown(S.TrackBuilderWindowType, null, tool.TunnelAsset.DisplayName, options);
                }
            }

            if (tool.CanGetCursorHeight)
            {
                // Enumerable.Range takes a start and a count, so the options cover the bounds
                // inclusively: min -2 and max 3 give a count of 6, for -2 through 3.
                var options = Enumerable.Range(tool.MinCursorHeight, tool.MaxCursorHeight - tool.MinCursorHeight + 1).Select(x => new SettingsWindowUpDownItem.Option(x.ToString(), () => _cursorHeight = tool.CursorHeight = x)).ToArray();
                // The control appears whenever the height is readable, but it accepts input only
                // when the tool can set it.
                settingsControl.AddUpDown(S.TrackBuilderWindowCursorHeight, null, tool.CursorHeight.ToString(), options).Interactable = tool.CanSetCursorHeight;
            }
        }

        protected override bool IsSelected(BuilderWindowItem item)
        {
            var tool = UIManager.Current.Tool as TTrackBuilderTool;

            // The as-cast yields null for any other tool type, so the item then counts as not
            // selected.
            return tool != null && tool.TrackAsset == GetRecipeByItem(item).Building;
        }

        protected override bool IsSettingsDirty()
        {
            var tool = (TTrackBuilderTool)UIManager.Current.Tool;

            // The single | evaluates every operand, so each Helper.Set call runs every time
            // instead of stopping at the first that returns true.
            return base.IsSettingsDirty()
                | Helper.Set(ref _tool, tool)
                | Helper.Set(ref _bridgeAssetsCount, tool.BridgeAssets.Count)
                | Helper.Set(ref _tunnelAssetsCount, tool.TunnelAssets.Count)
                | Helper.Set(ref _trackAsset, tool.TrackAsset)
                | Helper.Set(ref _bridgeAsset, tool.BridgeAsset)
                | Helper.Set(ref _tunnelAsset, tool.TunnelAsset)
                | Helper.Set(ref _mode, tool.Mode)
                | Helper.Set(ref _canGetCursorHeight, tool.CanGetCursorHeight)
                | Helper.Set(ref _canSetCursorHeight, tool.CanSetCursorHeight)
                | Helper.Set(ref _cursorHeight, tool.CursorHeight);
        }
    }
}
