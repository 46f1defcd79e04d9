/*
 * A metric unit set for UnitsFormat. Speed uses UnitsHelper.MpsToKph rounded to nearest, and
 * weight is in tons from kilograms. Distances and areas round up in metres, kilometres and their
 * squares.
 */
using UnityEngine;

namespace QuateRel.Game.UI.Formatting
{
	public class MetricUnitsFormat : UnitsFormat
	{
		public override string VelocityUnits => S.Kmh;
		public override string WeightUnits => S.Ton;
		public override string DistanceUnits => S.M;
		public override string LongDistanceUnits => S.Km;
		
		public override string AreaUnits => $"{S.M}²";
		public override string LongAreaUnits => $"{S.Km}²";

		protected override int ConvertVelocity(float mps)
		{
			return UnitsHelper.MpsToKph(mps).RoundToInt();
		}

		protected override int ConvertWeight(float kgs)
		{
			return (kgs / 1000f).RoundToInt();
		}

		protected override int ConvertDistance(float meters)
		{
			return Mathf.CeilToInt(meters);
		}

		protected override int ConvertLongDistance(float meters)
		{
			// Rounds up, so 1500 m gives 1.5, which shows as 2 km, and any positive distance shows
			// at least 1.
			return Mathf.CeilToInt(meters / 1000f);
		}

		protected override int ConvertArea(float squareMeters)
		{
			return Mathf.CeilToInt(squareMeters);
		}

		protected override int ConvertLongArea(float squareMeters)
		{
			// There are 1,000,000 m² in a km². Example: 250,000 m² gives 0.25, which ceils to 1.
			return Mathf.CeilToInt(squareMeters / 1000000f);
		}
	}
}
