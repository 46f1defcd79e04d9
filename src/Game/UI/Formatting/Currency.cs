/*
 * Converts dollar amounts into a display currency with ExchangeRate and formats them. The absolute
 * value is converted and rendered, then placed into NegativeFormat or PositiveFormat, so the sign
 * comes only from the format string.
 */
using System;
using QuateRel.Localization;

namespace QuateRel.Game.UI.Formatting
{
	public class Currency
	{
		private const string InfinityString = "∞";
		
		public string DisplayName { get; set; }
		public double ExchangeRate { get; set; }
		public string NegativeFormat { get; set; }
		public string PositiveFormat { get; set; }
		public string Symbol { get; set; }

		public double Convert(double dollars)
		{
			return (dollars * this.ExchangeRate).RoundMoney();
		}

		public string Format(double dollars)
		{
			string format = dollars < 0.0 ? NegativeFormat : PositiveFormat;
			string value = ValueToString(Convert(Math.Abs(dollars)));
			return string.Format(format, value);
		}

		public string SimplifyFormat(double dollars)
		{
			string format = dollars < 0.0 ? NegativeFormat : PositiveFormat;
			double value = Convert(Math.Abs(dollars));
			string valueString = double.IsInfinity(value) ? InfinityString : value.Simplify();
			return string.Format(format, valueString);
		}

		private static string ValueToString(double value)
		{
			if (double.IsInfinity(value))
			{
				return InfinityString;
			}
			// Below 1e12 the value is shown in full with locale separators. At 1e12 and above,
			// Simplify is used.
			if (value < 1e12)
			{
				// Values strictly between 0 and 1 keep two decimals, so 0.5 gives "0.50". Zero and
				// values of 1 or more get none.
				string format = value > 0.0 && value < 1.0 ? "N2" : "N0";
				return value.ToString(format, LazyManager<LocaleManager>.Current.Locale.CultureInfo);
			}
			return value.Simplify();
		}
	}
}
