/*
 * Frame base that, after base setup, stacks its children vertically from the upper left with no
 * padding or spacing, lets the children control their own size, and sizes itself to fit its
 * content on both axes.
 */
using UnityEngine;

namespace QuateRel.UI
{
    public abstract class ContentFrame : Frame
    {
        protected internal override void InitializeFrame()
        {
            base.InitializeFrame();
            LayoutHelper.MakeLayoutGroup(transform, LayoutHelper.Orientation.Vertical, new RectOffset(), 0f, TextAnchor.UpperLeft, LayoutHelper.ChildSizing.ChildControlsSize);
            LayoutHelper.FitContent(transform, FitContentAxis.Both);
        }
    }
}
