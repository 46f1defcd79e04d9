using QuateRel;
using QuateRel.Game.UI.Formatting;

namespace UIFormat
{
	/// <summary>
	/// Formats distances, speeds, weights and areas in the unit system chosen in the settings.
	/// Each system keeps its own format object, so its string caches survive a switch back and
	/// forth.
	/// </summary>
	public static class Units
	{
		private static readonly UnitsFormat Metric = new MetricUnitsFormat();
		private static readonly UnitsFormat Imperial = new ImperialUnitsFormat();

		public static string AreaUnits => Current.AreaUnits;

		public static string DistanceUnits => Current.DistanceUnits;

		public static string LongDistanceUnits => Current.LongDistanceUnits;

		public static string VelocityUnits => Current.VelocityUnits;

		public static string WeightUnits => Current.WeightUnits;

		private static UnitsFormat Current
		{
			get
			{
				switch (Manager<Settings>.Current.Units.Value)
				{
					case UIUnitsFormat.Imperial:
						return Imperial;
					default:
						return Metric;
				}
			}
		}

		public static string FormatArea(float squareMeters, bool nicify = false)
		{
			return Current.FormatArea(squareMeters, nicify);
		}

		public static string FormatDistance(float meters, bool nicify = false)
		{
			return Current.FormatDistance(meters, nicify);
		}

		public static string FormatLongDistance(float meters, bool nicify = false)
		{
			return Current.FormatLongDistance(meters, nicify);
		}

		public static string FormatVelocity(float mps, bool nicify = false)
		{
			return Current.FormatVelocity(mps, nicify);
		}

		public static string FormatWeight(float kgs, bool nicify = false)
		{
			return Current.FormatWeight(kgs, nicify);
		}
	}
}
