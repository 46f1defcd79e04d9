/*
 * Base class for a budget table row. Subclasses supply two value providers through Initialize.
 * Invalidate rounds each provided value to a whole number and rewrites that Text only when the
 * number changed. Zero shows "--", and the text color follows the sign.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using QuateRel.UI;

namespace QuateRel.Game.UI
{
	public abstract class BudgetSummaryWindowItem : MonoBehaviour
	{
		private static readonly Color NegativeColor = UIColors.Solid.NegativeText;

		private static readonly Color NeutralColor = UIColors.Solid.Text;

		private static readonly Color PositiveColor = UIColors.Solid.MoneyText;

		/// <summary>
		/// The long.MinValue starting values make the first Invalidate write both texts for
		/// practically any provided value.
		/// </summary>
		private long _previousValue = long.MinValue;

		private long _currentValue = long.MinValue;

		public Text PreviousValueText;

		public Text CurrentValueText;

		private Func<double> _previousValueProvider;

		private Func<double> _currentValueProvider;

		public virtual void Invalidate()
		{
			// Math.Round uses banker's rounding by default, so 2.5 becomes 2 and 3.5 becomes 4.
			long previousValue = (long)Math.Round(_previousValueProvider());
			if (previousValue != _previousValue)
			{
				PreviousValueText.text = ((previousValue != 0) ? UIFormat.Money.Format(previousValue) : "--");
				PreviousValueText.color = GetTextColor(previousValue);
				_previousValue = previousValue;
			}
			long currentValue = (long)Math.Round(_currentValueProvider());
			if (currentValue != _currentValue)
			{
				CurrentValueText.text = ((currentValue != 0) ? UIFormat.Money.Format(currentValue) : "--");
				CurrentValueText.color = GetTextColor(currentValue);
				_currentValue = currentValue;
			}
		}

		/// <summary>
		/// Positive values use the money color, negative values the negative color, and zero the
		/// neutral color.
		/// </summary>
		private Color GetTextColor(long value)
		{
			if (value <= 0)
			{
				if (value >= 0)
				{
					return NeutralColor;
				}
				return NegativeColor;
			}
			return PositiveColor;
		}

		/// <summary>
		/// Must be called before the first Invalidate, which invokes both providers directly.
		/// </summary>
		protected void Initialize(Func<double> previousValueProvider, Func<double> currentValueProvider)
		{
			_previousValueProvider = previousValueProvider;
			_currentValueProvider = currentValueProvider;
		}
	}
}
