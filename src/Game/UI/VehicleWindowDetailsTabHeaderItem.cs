/*
 * Header cell of the vehicle details tab that shows a label plus a value and units, all read from
 * providers on each Invalidate call, with optional tooltip, color and warning-icon providers.
 * Initialize only stores the providers and sets the label, so the value text stays unset until
 * Invalidate is called.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using QuateRel.UI;

namespace QuateRel.Game.UI {
	public class VehicleWindowDetailsTabHeaderItem : MonoBehaviour {
		private Func<Color> _colorProvider;
		private Func<bool> _showWarningProvider;
		private Func<string> _tooltipProvider;
		private TooltipTarget _tooltipTarget;
		private Func<string> _unitsProvider;
		private Text _unitsText;
		private Func<string> _valueProvider;
		private Text _valueText;
		private Transform _warningButton;

		public void Initialize(string label, Func<string> valueProvider, Func<string> unitsProvider, Func<string> tooltipProvider, Func<Color> colorProvider = null, Func<bool> showWarningProvider = null) {
			transform.Find<Text>("Label").text = label.ToUpper();
			_valueText = transform.Find<Text>("Value/Text");
			_unitsText = transform.Find<Text>("Value/Units");
			// The tooltip target is bound to tooltipProvider here, while Invalidate also sets its
			// text and enabled state directly.
			_tooltipTarget = transform.Find("TooltipTarget").For(tooltipProvider);
			_warningButton = transform.Find("Value/Warning");
			_valueProvider = valueProvider;
			_unitsProvider = unitsProvider;
			_tooltipProvider = tooltipProvider;
			_colorProvider = colorProvider;
			_showWarningProvider = showWarningProvider;
		}

		public void Invalidate() {
			_valueText.text = _valueProvider();
			_unitsText.text = _unitsProvider();

			// A null tooltip text disables the tooltip target, and so does a missing provider.
			if (_tooltipProvider != null) {
				var tooltipText = _tooltipProvider();
				_tooltipTarget.enabled = tooltipText != null;
				_tooltipTarget.Text = tooltipText;
			}
			else {
				_tooltipTarget.enabled = false;
			}

			// Without a color provider the text keeps whatever color it already has.
			if (_colorProvider != null) {
				_valueText.color = _unitsText.color = _colorProvider();
			}

			// With no warning provider the warning stays hidden.
			_warningButton.SetActive(_showWarningProvider?.Invoke() ?? false);
		}
	}
}
