using QuateRel;
using QuateRel.Game.UI.Formatting;

namespace UIFormat
{
	/// <summary>
	/// Formats engine power in the unit chosen in the settings (kilowatts or horsepower).
	/// </summary>
	public static class Power
	{
		private static readonly PowerFormat Watt = new WattPowerFormat();
		private static readonly PowerFormat Hp = new HpPowerFormat();

		public static string PowerUnits => Current.PowerUnits;

		private static PowerFormat Current
		{
			get
			{
				switch (Manager<Settings>.Current.PowerUnits.Value)
				{
					case UIPowerFormat.Hp:
						return Hp;
					default:
						return Watt;
				}
			}
		}

		public static string FormatPower(this float watts)
		{
			return Current.FormatPower(watts);
		}
	}
}
