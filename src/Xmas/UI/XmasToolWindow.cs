using UnityEngine;
using QuateRel.Game.UI;
using QuateRel.UI;
using QuateRel.UI.Windows;

namespace QuateRel.Xmas.UI
{
    /// <summary>
    /// Holiday decoration window: opening it starts the wire tool, and its rows pick the light
    /// type, colours and blinking of the next wire. Closing it ends the tool, and the tool ending
    /// elsewhere closes it.
    /// </summary>
    public class XmasToolWindow : RichWindow
    {
        private Transform _content;
        private XmasTool _tool;

        protected internal override void InitializeFrame()
        {
            base.InitializeFrame();
            Width = 360f;
            Title = S.XmasHappyHolidays;
            _content = Instantiate(R.Xmas.UI.XmasToolWindowContent, ContentContainer).transform;
            LayoutHelper.MakeLayoutGroup(_content, LayoutHelper.Orientation.Vertical, new RectOffset(0, 0, 0, 0));

            // Activating the tool fills its types, so the rows are built after it is set.
            _tool = new XmasTool();
            UIManager.Current.SetTool(_tool);
            UIManager.Current.ToolChanged += OnToolChanged;
            InvalidateOptions();
        }

        protected internal override void OnClose()
        {
            base.OnClose();
            UIManager.Current.ToolChanged -= OnToolChanged;
            if (UIManager.Current.Tool == _tool)
            {
                UIManager.Current.SetTool(null);
            }
        }

        /// <summary>
        /// Rows depend on each other (a type has its own colour groups, a group its own variants),
        /// so any choice rebuilds them all.
        /// </summary>
        private void InvalidateOptions()
        {
            _content.Clear();
            var settings = new SettingsControl(_content);

            var typeOptions = new SettingsWindowUpDownItem.Option[_tool.Types.Count];
            for (var i = 0; i < typeOptions.Length; i++)
            {
                var type = _tool.Types[i];
                typeOptions[i] = new SettingsWindowUpDownItem.Option(type.DisplayName, () =>
                {
                    _tool.CurrentType = type;
                    InvalidateOptions();
                });
            }
            settings.AddUpDown(S.XmasToolLightType, null, _tool.CurrentType.DisplayName, typeOptions);

            var groups = _tool.CurrentType.Groups;
            var groupOptions = new SettingsWindowUpDownItem.Option[groups.Count];
            for (var i = 0; i < groupOptions.Length; i++)
            {
                var group = groups[i];
                groupOptions[i] = new SettingsWindowUpDownItem.Option(group.DisplayName, () =>
                {
                    _tool.CurrentGroup = group;
                    InvalidateOptions();
                });
            }
            settings.AddUpDown(_tool.CurrentType.Straight ? S.XmasToolTubeColor : S.XmasToolColors, null,
                _tool.CurrentGroup.DisplayName, groupOptions);

            var variants = _tool.CurrentGroup.Variants;
            if (variants.Count > 1)
            {
                var variantOptions = new SettingsWindowUpDownItem.Option[variants.Count];
                for (var i = 0; i < variantOptions.Length; i++)
                {
                    var variant = variants[i];
                    variantOptions[i] = new SettingsWindowUpDownItem.Option(variant.DisplayName, () => _tool.CurrentVariant = variant);
                }
                settings.AddUpDown(S.XmasToolBlinking, null, _tool.CurrentVariant.DisplayName, variantOptions);
            }

            settings.AddToggle(S.XmasToolStraightWire, null, () => _tool.Straight, value => _tool.Straight = value);
        }

        private void OnToolChanged(ITool tool)
        {
            if (tool != _tool)
            {
                Close();
            }
        }
    }
}
