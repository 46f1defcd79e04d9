/*
 * A frame that lays out the palette size and variant pickers side by side. Initialize creates the
 * picker content and hands both pickers the palette editor. InitializeFrame makes the frame a
 * horizontal layout that sizes itself to its content.
 */
using UnityEngine;
using QuateRel.UI;

namespace QuateRel.AssetEditing
{
    public class PaletteControls : Frame
    {
        private Transform _content;
        
        public void Initialize(PaletteEditor editor)
        {
            _content = Instantiate(R.AssetEditing.PaletteControls.PaletteControlsContent, transform).transform;
            // Each picker is found by child name in the created content and is given the same
            // editor.
            _content.Find<SizePicker>("SizePicker").Initialize(editor);
            _content.Find<VariantPicker>("VariantPicker").Initialize(editor);
        }

        protected internal override void InitializeFrame()
        {
            base.InitializeFrame();
            
            // A horizontal layout with no padding and no spacing, in which children control their
            // own size.
            LayoutHelper.MakeLayoutGroup(transform, LayoutHelper.Orientation.Horizontal, new RectOffset(), 0f,
                TextAnchor.UpperLeft, LayoutHelper.ChildSizing.ChildControlsSize);
            LayoutHelper.FitContent(transform, FitContentAxis.Both);
        }
    }
}
