/*
 * Label/value row with an optional warning marker: Initialize sets the uppercased label and stores
 * the providers, and each Invalidate pulls the value and shows the warning graphic only when a
 * warning provider exists and returns non-null text, which becomes its tooltip.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using QuateRel.UI;

namespace QuateRel.Game.UI.VehicleEditorWindowViews
{
    public class SummaryViewItem : MonoBehaviour
    {
        public Text LabelText;
        public Text ValueText;
        public Graphic WarningGraphic;
        public TooltipTarget WarningTooltipTarget;
        private Func<string> _valueProvider;
        private Func<string> _warningProvider;

        public void Initialize(DisplayString label, Func<string> valueProvider, Func<string> warningProvider)
        {
            LabelText.text = label.ToUpper();
            _valueProvider = valueProvider;
            _warningProvider = warningProvider;
        }

        public void Invalidate()
        {
            // The value provider is called without a null check, unlike the warning provider.
            ValueText.text = _valueProvider();
            var text = _warningProvider?.Invoke();
            if (text == null)
            {
                WarningGraphic.SetActive(false);
            }
            else
            {
                WarningGraphic.SetActive(true);
                WarningTooltipTarget.Text = text;
            }
        }
    }
}
