/*
 * A base for power formatting. Subclasses turn watts into an integer, and the string for each
 * integer is built once in a lazy dictionary and reused afterwards.
 */
using System;

namespace QuateRel.Game.UI.Formatting
{
	public abstract class PowerFormat
	{
		private readonly LazyDictionary<int, string> _powerDict = new LazyDictionary<int, string> ();
		
		public abstract string PowerUnits { get; }
		
		protected abstract int ConvertPower(float watts);

		public PowerFormat()
		{
			this._powerDict.ValueFactory = new Func<int, string>(this.FormatValue);
		}

		public string FormatPower(float watts)
		{
			Counters.FormatPowerCount++;
			// The cache size is recorded before the lookup, so it excludes any entry this call
			// adds.
			Counters.FormatPowerCacheSize = this._powerDict.Count;
			return this._powerDict[this.ConvertPower(watts)];
		}

		private string FormatValue(int value)
		{
			return value.ToString();
		}
	}
}
