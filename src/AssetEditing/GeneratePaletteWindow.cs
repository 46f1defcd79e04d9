/*
 * A window with a single generate-palette button, shown when a model has no palette. SetNoPalette
 * stores two callbacks. The button runs the generate callback, and regaining application focus
 * runs the reload callback.
 */
using UnityEngine;
using UnityEngine.UI;
using QuateRel.UI;
using QuateRel.UI.Windows;

namespace QuateRel.AssetEditing
{
    public class GeneratePaletteWindow : LegacyRichWindow
    {
        private System.Action _onGeneratePaletteRequested;
        private System.Action _reloadMeshCallback;

        /// <summary>
        /// Must be called before the application regains focus, since OnApplicationFocus calls the
        /// reload callback without a null check.
        /// </summary>
        public void SetNoPalette(System.Action generatePaletteCallback, System.Action reloadMeshCallback)
        {
            _onGeneratePaletteRequested = generatePaletteCallback;
            _reloadMeshCallback = reloadMeshCallback;
        }

        protected internal override void InitializeFrame()
        {
            base.InitializeFrame();

            var contentBackgroundGlass = UIColors.RichWindow.ContentBackgroundGlass;
            ContentBackground = contentBackgroundGlass.Color;
            ContentBlurAmount = contentBackgroundGlass.BlurAmount;
            // Sets a minimum header height of 35 units, with no padding around the content.
            HeaderContainer.GetComponent<LayoutElement>().minHeight = 35f;
            ContentPadding = new RectOffset();

            var layoutElement = Instantiate(R.AssetEditing.NoPaletteView, ContentContainer);
            layoutElement.transform.Find("GeneratePaletteButton").GetComponent<Button>().onClick.AddListener(() =>
            {
                // Does nothing if no generate callback has been set.
                _onGeneratePaletteRequested?.Invoke();
            });

            SetWindowControls(RichWindowTitleBarButtons.None);
        }

        private void OnApplicationFocus(bool focus)
        {
            // Reloads only when focus is gained, not when it is lost.
            if (focus)
            {
                _reloadMeshCallback();
            }
        }
    }
}
