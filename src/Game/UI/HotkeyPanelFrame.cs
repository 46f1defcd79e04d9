/*
 * Frame that stacks hotkey rows vertically with 8 spacing, aligned lower-right. It draws at
 * priority -1000 on layer 16, the value of HotkeyPanel.UILayer, and its size fitter shrinks it to
 * the preferred size of its rows.
 */
using UnityEngine;
using UnityEngine.UI;
using QuateRel.UI;

namespace QuateRel.Game.UI
{
    public class HotkeyPanelFrame : Frame
    {
        protected internal override void InitializeFrame()
        {
            base.InitializeFrame();
            Priority = -1000;
            UILayer = 16;
            transform.MakeLayoutGroup(LayoutHelper.Orientation.Vertical, new RectOffset(), 8f, TextAnchor.LowerRight, LayoutHelper.ChildSizing.ChildControlsSize);
            var sizeFitter = gameObject.AddComponent<ContentSizeFitter>();
            sizeFitter.horizontalFit = ContentSizeFitter.FitMode.PreferredSize;
            sizeFitter.verticalFit = ContentSizeFitter.FitMode.PreferredSize;
        }

    }
}
