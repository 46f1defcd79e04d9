/*
 * Shows the palette resolution as "NxN" on a button whose dropdown offers 4x4 and 8x8 palettes,
 * labelled by colour count. Picking one asks for confirmation, then resizes through
 * PaletteEditor.ResizePalette and refreshes the label.
 */
using UnityEngine;
using UnityEngine.UI;
using QuateRel.UI;
using QuateRel.UI.Windows;
using ContextMenu = QuateRel.UI.ContextMenu;

namespace QuateRel.AssetEditing
{
    public class SizePicker :
        MonoBehaviour
    {
        #region Private Fields

        private PaletteEditor    _editor;
        private Text             _text;
        #endregion
        #region Public Methods

        public void Initialize(
            PaletteEditor editor)
        {
            _editor = editor;
            transform.GetComponent<Button>().For(PickerBehavior.DropdownToRightAbove,
                SetupPicker);
            _text = transform.Find<Text>("Text");
            Invalidate();
        }

        #endregion
        #region Private Methods

        /// <summary>
        /// The label is refreshed only from Initialize and after a confirmed resize.
        /// </summary>
        private void Invalidate()
        {
            var resolution = _editor.Resolution;
            _text.text     = $"{resolution}x{resolution}";
        }

        private void ResizeWithConfirmation(int resolution)
        {
            Dialog.ShowConfirmation($"Palette will be resized to {resolution * resolution} colors.\n" +
                                    "You'll need to re-map UV manually after this.\n\n" +
                                    "Continue?",
                () =>
                {
                    _editor.ResizePalette(resolution);
                    Invalidate();
                });
        }

        private void SetupPicker(
            ContextMenu menu)
        {
            menu.ApplyStyle(ContextMenu.ContextMenuStyle.Dark);
            void AddResolution(
                int resolution)
            {
                // Resolution 8 reads "64 colors", and the current resolution gets the toggled
                // colour. Picking the current one still asks for confirmation, after which
                // ResizePalette returns without changes.
                menu.AddItem($"{resolution * resolution} colors",
                    () => ResizeWithConfirmation(resolution),
                    _editor.Resolution == resolution ? ContextMenu.ContextMenuStyle.Dark.ToggledColor : null);
            }

            AddResolution(4);
            AddResolution(8);
        }

        #endregion
    }
}
