using System;
using UnityEngine;
using UnityEngine.UI;

namespace QuateRel.UI.Windows
{
    /// <summary>
    /// Modal dialog with a message above its buttons. The static helpers build the usual
    /// messages and yes/cancel confirmations, centered on screen.
    /// </summary>
    public class Dialog : DialogBase
    {
        #region Fields

        private Text _text;

        #endregion

        #region Properties

        public string Text
        {
            get => _text.text;
            set => _text.text = value;
        }

        #endregion

        #region Methods

        public static Dialog Create()
        {
            return UIManager.Current.CreateFrame<Dialog>(Anchoring.Center);
        }

        /// <summary>
        /// Asks "Are you sure?" and runs the action on Yes; Cancel only closes.
        /// </summary>
        public static Dialog ShowConfirmation(Action positiveAction)
        {
            return ShowConfirmation(S.AreYouSure, positiveAction);
        }

        public static Dialog ShowConfirmation(string message, Action positiveAction)
        {
            var dialog = Create();
            dialog.AddPositiveButton(S.Yes, positiveAction);
            dialog.AddButton(S.Cancel);
            dialog.Text = message;
            dialog.Show();
            return dialog;
        }

        public static Dialog ShowMessage(string message)
        {
            return ShowMessage(message, DefaultButtonColor);
        }

        /// <summary>
        /// Like ShowConfirmation, with the Yes button in the negative colour, for destructive
        /// actions.
        /// </summary>
        public static Dialog ShowNegativeConfirmation(Action negativeAction)
        {
            return ShowNegativeConfirmation(S.AreYouSure, negativeAction);
        }

        public static Dialog ShowNegativeConfirmation(string message, Action negativeAction)
        {
            var dialog = Create();
            dialog.AddNegativeButton(S.Yes, negativeAction);
            dialog.AddButton(S.Cancel);
            dialog.Text = message;
            dialog.Show();
            return dialog;
        }

        public static Dialog ShowNegativeMessage(string message)
        {
            return ShowMessage(message, DefaultNegativeButtonColor);
        }

        public static Dialog ShowPositiveMessage(string message)
        {
            return ShowMessage(message, DefaultPositiveButtonColor);
        }

        /// <summary>
        /// Moves the dialog from the screen center to hang below the target's bottom-right corner,
        /// right-aligned with it, so a confirmation opens beside the button that asked for it.
        /// </summary>
        public void AlignTo(RectTransform target)
        {
            var corner = UIManager.RectTransformCornerToScreenPoint(target, RectTransformCorner.BottomRight);
            LayoutHelper.Anchor(RectTransform, Anchoring.BottomLeft);
            RectTransform.pivot = new Vector2(1f, 1f);
            // Screen pixels are divided by the UI scale to get canvas units.
            RectTransform.anchoredPosition = (Vector2)corner / UIManager.Scale;
            // Near a screen edge the dialog would spill over; the clamp runs once the layout has
            // sized it.
            OnSizeChanged();
        }

        #endregion

        #region Overriden methods

        protected internal override void InitializeFrame()
        {
            // The base call creates ContentContainer, which the text is added to.
            base.InitializeFrame();

            _text = LayoutHelper.AddUIChild(ContentContainer.transform, "Text").AddComponent<Text>();
            _text.color = Color.black;
            _text.font = R.Fonts.OpenSans.OpenSansLight;
            _text.fontSize = 13;
        }

        #endregion

        #region Utility methods

        private static Dialog ShowMessage(string message, Color buttonColor)
        {
            var dialog = Create();
            dialog.AddButton(S.Ok, buttonColor, null);
            dialog.Text = message;
            dialog.Show();
            return dialog;
        }

        #endregion
    }
}
