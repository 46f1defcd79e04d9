/*
 * Hosts the asset selector as a fixed, non-draggable window with no title-bar buttons.
 * InitializeFrame creates the selector view in the content area and the filter view in the header,
 * then links them. The window keeps updating while hidden and forwards each update to the selector
 * view. Show and hide take effect at once by setting the canvas alpha, and close requests do
 * nothing, so the window stays for the whole session.
 */
using System.Collections;
using UnityEngine;
using QuateRel.UI;
using QuateRel.UI.Windows;

namespace QuateRel.AssetEditing
{
    public class AssetSelectorWindow : LegacyRichWindow
    {
        private AssetSelectorFilterView _assetSelectorFilterView;

        public AssetSelectorView AssetSelectorView { get; private set; }
        /// <summary>
        /// True means OnUpdate, and with it the selector view's update, runs even while the window
        /// is hidden.
        /// </summary>
        protected internal override bool ShouldUpdateWhenHidden => true;

        protected override void OnUpdate()
        {
            base.OnUpdate();
            AssetSelectorView.OnUpdate();
        }

        protected internal override IEnumerator AnimateHide()
        {
            // Hiding only makes the window transparent and resets its scale; returning null
            // supplies no animation steps.
            CanvasGroup.alpha = 0f;
            transform.localScale = Vector3.one;
            return null;
        }

        protected internal override IEnumerator AnimateShow()
        {
            CanvasGroup.alpha = 1f;
            transform.localScale = Vector3.one;
            return null;
        }

        protected internal override void InitializeFrame()
        {
            base.InitializeFrame();

            var contentBackgroundGlass = UIColors.RichWindow.ContentBackgroundGlass;
            ContentBackground = contentBackgroundGlass.Color;
            ContentBlurAmount = contentBackgroundGlass.BlurAmount;
            // Adds 7 units of padding on the left and right only.
            ContentPadding = new RectOffset(7, 7, 0, 0);
            Draggable = false;

            // The selector view has to exist before the filter view, because the filter view is
            // handed a reference to it just below.
            AssetSelectorView = Instantiate(R.AssetEditing.AssetSelectorView, ContentContainer);
            AssetSelectorView.Window = this;

            _assetSelectorFilterView = Instantiate(R.AssetEditing.AssetSelectorFilterView, HeaderContainer);
            _assetSelectorFilterView.Selector = AssetSelectorView;

            SetWindowControls(RichWindowTitleBarButtons.None);
        }

        protected override void OnHide()
        {
            base.OnHide();
            // The filter input field accepts typing only while the window is shown.
            _assetSelectorFilterView.InputField.interactable = false;
        }

        protected override void OnShow()
        {
            base.OnShow();
            _assetSelectorFilterView.InputField.interactable = true;
        }

        protected override void Prepare()
        {
            // Turns on camera input, which the model editor's bootstrap leaves off.
            LegacyGameCameraView.Current.AllowInput = true;
        }

        /// <summary>
        /// Left empty, so requests to close the window are ignored.
        /// </summary>
        public override void TryClose()
        {
        }
    }
}
