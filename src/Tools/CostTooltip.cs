/*
 * A popup that shows a message near a world position. It picks one of two texts and colours
 * depending on whether the company can afford _price. Create spawns it at the mouse, SetMessage or
 * SetMessageLegacy sets the content, and SetPosition sets the target point. On every frame
 * OnUpdate eases the displayed position toward the target and checks affordability again, so the
 * text changes as money changes. Floating tooltips replace the base show and hide animations with
 * a fade and drift that are driven by CostTooltipSettings.
 */
using System.Collections;
using QuateRel.UI;
using UnityEngine;
using UnityEngine.UI;

namespace QuateRel.Tools
{
	public class CostTooltip : Popup
    {
        private CanvasGroup _canvasGroup;
        private Color _enoughMoneyColor;
        private string _enoughMoneyMessage;
        private Color _notEnoughMoneyColor;
        private string _notEnoughMoneyMessage;
        private bool _overrideAnimations;
        private double _price;
        private Vector3 _targetWorldPosition;
        private Text _text;
        private Vector3 _worldPosition;

        public static CostTooltip Create(bool isFloating = false)
        {
            var popup = UIManager.Current.CreateFrame<CostTooltip>(Input.mousePosition, new Vector2(0.5f, 0));
            popup.Priority = -50;
            popup._overrideAnimations = isFloating;
            return popup;
        }

        /// <summary>
        /// Taking the caller's field by ref lets the caller's reference be cleared in the same call
        /// that closes the popup.
        /// </summary>
        public void Close(ref CostTooltip costTooltip)
        {
            costTooltip = null;
            Close();
        }

        public void SetMessage(string message, Color color)
        {
            // Both branches get the same text and colour, so the affordability check makes no
            // visible difference.
            SetMessageLegacy(0, message, message, color, color);
        }

        public void SetMessageLegacy(double cost, string enoughMoneyMessage, string notEnoughMoneyMessage, Color enoughMoneyColor, Color notEnoughMoneyColor)
        {
            _price = cost;
            _enoughMoneyMessage = enoughMoneyMessage;
            _notEnoughMoneyMessage = notEnoughMoneyMessage;
            _enoughMoneyColor = enoughMoneyColor;
            _notEnoughMoneyColor = notEnoughMoneyColor;

            // Each message call resets alignment to left, so a different alignment has to be set
            // after the message.
            SetTextAlignment(TextAlignment.Left);
            InvalidateText();
        }

        public void SetPosition(Vector3 worldPosition, bool immediate = false)
        {
            _targetWorldPosition = worldPosition;
            // Snaps instead of gliding when asked to, or while hidden, so a newly shown tooltip
            // does not slide in from an old position.
            if (immediate || !IsVisible)
                _worldPosition = worldPosition;

            InvalidatePosition();
        }

        public void SetTextAlignment(TextAlignment textAlignment)
        {
            // Depends on _text, which InitializeFrame creates.
            _text.alignment = GetTextAnchor(textAlignment);
        }

        protected internal override IEnumerator AnimateHide() => _overrideAnimations ? AnimateHide2() : base.AnimateHide();

        protected internal override IEnumerator AnimateShow() => _overrideAnimations ? AnimateShow2() : base.AnimateShow();

        protected internal override void InitializeFrame()
        {
            base.InitializeFrame();
            _canvasGroup = GetComponent<CanvasGroup>();

            var contentLayout = ContentContainer.GetComponent<HorizontalOrVerticalLayoutGroup>();
            contentLayout.padding = new RectOffset(10, 10, 5, 5);

            var go = ContentContainer.AddUIChild("Text");
            _text = go.AddComponent<Text>();
            _text.fontSize = 14;
            _text.font = R.Fonts.OpenSans.OpenSansSemiBold;
            _text.color = Color.white;

            Background = new PanelColor(Color.black, 0.3f);
        }

        protected override void OnUpdate()
        {
            base.OnUpdate();
            // The factor is 30 times the frame time. At 60 fps that is 0.5, so the remaining gap
            // halves every frame. Lerp clamps the factor at 1, so at 1/30 s per frame or slower it
            // jumps straight to the target.
            _worldPosition = Vector3.Lerp(_worldPosition, _targetWorldPosition, 30 * Time.unscaledDeltaTime);

            InvalidateText();
            InvalidatePosition();
        }

        private static TextAnchor GetTextAnchor(TextAlignment textAlignment)
        {
            switch (textAlignment)
            {
                case TextAlignment.Left:   return TextAnchor.UpperLeft;
                case TextAlignment.Center: return TextAnchor.UpperCenter;
                case TextAlignment.Right:  return TextAnchor.UpperRight;
                // Any value other than the three alignments throws.
                default:                   throw new System.ComponentModel.InvalidEnumArgumentException();
            }
        }

        private IEnumerator AnimateHide2()
        {
            var startTime = Time.unscaledTime;
            float t = 0;

            // InverseLerp clamps to 1 once the elapsed time reaches Duration, which ends the loop.
            // For example, with Duration 0.5 and 0.25 s elapsed, t is 0.5.
            while (t != 1)
            {
                t = Mathf.InverseLerp(0, R.Game.CostTooltipSettings.Duration, Time.unscaledTime - startTime);
                // The curve scales Offset in screen pixels, and the result is added before
                // InvalidatePosition divides by the UI scale.
                InvalidatePosition(R.Game.CostTooltipSettings.OffsetVsTime.Evaluate(t) * R.Game.CostTooltipSettings.Offset);
                _canvasGroup.alpha = R.Game.CostTooltipSettings.AlphaVsTime.Evaluate(t);
                yield return null;
            }
        }

        private IEnumerator AnimateShow2()
        {
            _canvasGroup.alpha = 1;
            // This is not an iterator: it sets full opacity at once and returns null, so there is
            // no show animation.
            return null;
        }

        private void InvalidatePosition(Vector2 offset = default(Vector2))
        {
            // Projects the world point to screen pixels and divides by the UI scale to get the
            // anchored position.
            RectTransform.anchoredPosition = ((Vector2) Camera.main.WorldToScreenPoint(_worldPosition) + offset) / UIManager.Current.Scale;
        }

        private void InvalidateText()
        {
            // Evaluated on every call, which is every frame from OnUpdate.
            var enoughMoney = Company.Current.HasEnoughMoney(_price);

            _text.text = enoughMoney ? _enoughMoneyMessage : _notEnoughMoneyMessage;
            _text.color = enoughMoney ? _enoughMoneyColor : _notEnoughMoneyColor;
        }
    }
}
