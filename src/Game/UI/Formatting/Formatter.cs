/*
 * Format converts a value, rounds it into the rounded type and then turns that into text.
 * Subclasses supply the three steps, and ConvertAndRound gives the rounded number without the
 * text.
 */
using System;

namespace QuateRel.Game.UI.Formatting
{
	public abstract class Formatter<TValue, TRoundedValue>
	{
		public string Format(TValue value)
		{
			return FormatConvertedAndRoundedValue(ConvertAndRound(value));
		}

		public TRoundedValue ConvertAndRound(TValue value)
		{
			return Round(Convert(value));
		}
		
		public abstract TValue Convert(TValue value);

		protected abstract TRoundedValue Round(TValue value);

		protected abstract string FormatConvertedAndRoundedValue(TRoundedValue value);
	}
}
