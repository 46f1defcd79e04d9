/*
 * A horizontally scrolling strip of palette swatches, one for each palette index the editor
 * reports. InitializeFrame creates the scroll content, and Initialize must come after it because
 * items are added into that content. The strip is rebuilt whenever the editor's palette indexes
 * change. Every update resizes it to fit its items within the available screen width, at a fixed
 * height.
 */
using UnityEngine;
using UnityEngine.UI;
using QuateRel.UI;

namespace QuateRel.AssetEditing
{
    public class PaletteToolbar : Frame
    {
        private RectTransform _content;
        private PaletteEditor _editor;

        public void Initialize(PaletteEditor editor)
        {
            _editor = editor;
            AddItems();

            // Subscribes after the first build, so later index changes rebuild the strip.
            editor.PaletteIndexesChanged += OnIndexesChanged;
        }

        protected internal override void InitializeFrame()
        {
            base.InitializeFrame();
            
            // Items are placed in the ScrollRect's content transform, not directly under the
            // frame.
            _content = Instantiate(R.AssetEditing.PaletteControls.PaletteToolbarContent, transform).GetComponent<ScrollRect>().content;
        }

        private void AddItems()
        {
            foreach (var materialIndex in _editor.GetPaletteIndexes()) {
                Instantiate(R.AssetEditing.PaletteControls.PaletteToolbarItem, _content).Initialize(_editor, materialIndex);
            }
        }

        protected override void OnUpdate()
        {
            base.OnUpdate();
            // The width is the smaller of what the items need and the available screen width. A
            // narrow screen therefore makes the strip scroll instead of overflowing.
            var preferredWidth = UnityEngine.UI.LayoutUtility.GetPreferredWidth(_content);
            var availableWidth = (float)UIManager.Current.GetAvailableScreenWidth(500);
            RectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, Mathf.Min(preferredWidth, availableWidth));
            RectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, 76f);
        }

        private void OnIndexesChanged()
        {
            // The old items are removed before the new set is added, so the items always match the
            // current indexes.
            _content.Clear(true);
            AddItems();
        }
    }
}
