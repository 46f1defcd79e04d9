/*
 * Drives a dropdown button that picks a stats timespan and reports the choice to a callback.
 * Initialize shows Last30Days as the starting label without invoking the callback. It then
 * attaches a context menu with the two options and hooks the button's state transitions.
 */
using QuateRel.UI;
using QuateRel.UI.Controls;

namespace QuateRel.Game.UI
{
    public class StatsTimespanPicker : UnityEngine.MonoBehaviour
    {
        public ButtonEx Button;
        public UnityEngine.UI.Text ValueText;
        public UnityEngine.UI.Text CaretText;
        private System.Action<StatsTimespan> _callback;

        public void Initialize(System.Action<StatsTimespan> callback, PickerBehavior pickerBehavior = PickerBehavior.DropdownToRight)
        {
            this._callback = callback;
            this.InvalidateValueText(StatsTimespan.Last30Days);
            ContextMenu.For(this.Button, pickerBehavior, (System.Action<ContextMenu>)(menu =>
            {
                menu.AddItem((string) S.Last30Days, (System.Action) (() =>
                {
                    OnValueChanged(StatsTimespan.Last30Days);
                }), new UnityEngine.Color?());
                menu.AddItem((string) S.Lifetime, (System.Action) (() =>
                {
                    this.OnValueChanged(StatsTimespan.Lifetime);
                }), new UnityEngine.Color?());
            }));
            this.Button.StateTransition += new ButtonEx.StateTransitionEvent(this.OnButtonStateTransition);
        }

        private void OnValueChanged(StatsTimespan value)
        {
            // The callback runs before the label changes, so if the callback throws, the label
            // keeps its previous value.
            this._callback.Invoke(value);
            this.InvalidateValueText(value);
        }

        private void InvalidateValueText(StatsTimespan value)
        {
            this.ValueText.text = this.GetValueText(value);
        }

        private string GetValueText(StatsTimespan value)
        {
            switch (value)
            {
                case StatsTimespan.Last30Days:
                    return S.Last30Days.ToUpper();
                case StatsTimespan.Lifetime:
                    return S.Lifetime.ToUpper();
                default:
                    throw new System.ComponentModel.InvalidEnumArgumentException();
            }
        }

        /// <summary>
        /// The caret is fully opaque only while the button is highlighted and at 30% otherwise.
        /// Instant transitions snap with zero fade time; the others fade over 0.1 seconds.
        /// </summary>
        private void OnButtonStateTransition(
            ButtonEx.SelectionStateEx state,
            bool instant)
        {
            float alpha1 = 0.3f;
            float alpha2 = 1f;
            float targetAlpha = state == ButtonEx.SelectionStateEx.Highlighted ? alpha2 : alpha1;
            this.CaretText.CrossFadeAlpha(targetAlpha, instant ? 0.0f : 0.1f, true);
        }
    }
}
