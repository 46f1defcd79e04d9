/*
 * Maps reliability grades and service frequencies to wear numbers. Higher reliability gives a
 * lower wear multiplier. A service frequency becomes a condition by scaling
 * NormalFrequencyCondition and truncating the result. Wear counts as enabled only when the world's
 * wear multiplier is positive.
 */
using System;
using UnityEngine;
using QuateRel.Game;

namespace QuateRel.Tracks
{
	public static class VehicleWearHelper
	{
		public const float NormalFrequencyCondition = 2.5f;

		public static float GetWearMultiplier(ReliabilityGrade reliability)
		{
			return reliability switch
			{
				ReliabilityGrade.VeryLow => 2.0f,
				ReliabilityGrade.Low => 1.5f,
				ReliabilityGrade.Normal => 1.0f,
				ReliabilityGrade.High => 0.75f,
				ReliabilityGrade.VeryHigh => 0.5f,
				_ => throw new ArgumentOutOfRangeException(nameof(reliability), reliability, null)
			};
		}

		public static float GetWearMultiplier()
		{
			// The reactive-wear debug setting multiplies wear 32 times.
			return DebugSettings.VehicleReactiveWear ? 32 : 1;
		}

		public static bool IsWearEnabled()
		{
			return WorldSettings.Current.VehicleWearMultiplier > 0;
		}

		public static VehicleUnitCondition ToCondition(float conditionUnclamped)
		{
			// The cast truncates and the value is capped at 4. Examples: 2.5 gives 2, and 2.5e6
			// gives 4.
			return (VehicleUnitCondition) (int) Mathf.Min(conditionUnclamped, 4f);
		}

		public static VehicleUnitCondition ToCondition(VehicleServiceFrequency frequency)
		{
			// Examples: Normal gives 2.5 → 2, Frequent gives 1.5 → 1, Rare gives 3.5 → 3, and
			// Never is capped at 4.
			return ToCondition(NormalFrequencyCondition * ToServiceIntervalMultiplier(frequency));
		}

		public static float ToServiceIntervalMultiplier(VehicleServiceFrequency frequency)
		{
			return frequency switch
			{
				VehicleServiceFrequency.Normal => 1,
				VehicleServiceFrequency.Frequent => 0.6f,
				VehicleServiceFrequency.Rare => 1.4f,
				VehicleServiceFrequency.Never => 1e6f,
				_ => throw new ArgumentOutOfRangeException(nameof(frequency), frequency, null)
			};
		}
	}
}
