/*
 * An imperial unit set for UnitsFormat. Speed becomes mph and weight becomes tons from kilograms,
 * both rounded to nearest. Distances and areas are rounded up in feet, miles and their squares, so
 * any positive input shows at least 1.
 */
using UnityEngine;

namespace QuateRel.Game.UI.Formatting
{
	public class ImperialUnitsFormat : UnitsFormat
	{
		public override string VelocityUnits => S.Mph;
		public override string WeightUnits => S.Ton;
		public override string DistanceUnits => S.Ft;
		public override string LongDistanceUnits => S.Mi;
		
		public override string AreaUnits => $"{S.Ft}²";
		public override string LongAreaUnits => $"{S.Mi}²";

		protected override int ConvertVelocity(float mps)
		{
			return (mps * 2.23694f).RoundToInt ();
		}

		protected override int ConvertWeight(float kgs)
		{
			return (kgs / 1000f).RoundToInt();
		}

		protected override int ConvertDistance(float meters)
		{
			return Mathf.CeilToInt (meters * 3.28084f);
		}

		protected override int ConvertLongDistance(float meters)
		{
			// Example: 1000 m gives 1 km, and 1 / 1.60934 ≈ 0.62, which ceils to 1 mile.
			return Mathf.CeilToInt(meters / 1000f / 1.60934f);
		}

		protected override int ConvertArea(float squareMeters)
		{
			return Mathf.CeilToInt(squareMeters * 10.7639f);
		}

		protected override int ConvertLongArea(float squareMeters)
		{
			// Converts to square feet, then divides by the square-foot count per square mile.
			// Example: 1,000,000 m² ≈ 10,763,900 ft², which is ≈ 0.386 square miles and ceils to
			// 1.
			return Mathf.CeilToInt(squareMeters * 10.7639f / 2.788E+07f);
		}
	}
}
