/*
 * Converts between the five Grade values, their display strings and evenly spaced floats from 0 to
 * 1.
 */
using System;
using UnityEngine;

namespace QuateRel.Cities
{
	public static class GradeHelper
	{
		public static DisplayString GetGradeDisplayString(Grade grade)
		{
			switch (grade)
			{
				case Grade.VeryLow:
					return S.GradeVeryLow;
				case Grade.Low:
					return S.GradeLow;
				case Grade.Normal:
					return S.GradeNormal;
				case Grade.High:
					return S.GradeHigh;
				case Grade.VeryHigh:
					return S.GradeVeryHigh;
				default:
                    throw new ArgumentOutOfRangeException(nameof(grade));
            }
		}

		public static float ToFloat(Grade grade)
		{
			switch (grade)
			{
				case Grade.VeryLow:
					return 0f;
				case Grade.Low:
					return 0.25f;
				case Grade.Normal:
					return 0.5f;
				case Grade.High:
					return 0.75f;
				case Grade.VeryHigh:
					return 1f;
				default:
                    throw new ArgumentOutOfRangeException(nameof(grade));
            }
		}

		/// <summary>
		/// Scales by 5, clamps to 0 through 4, and truncates to the enum's value. So 0.3 gives 1.5,
		/// which becomes 1, and 1.0 gives 5, which is clamped to 4.
		/// </summary>
		public static Grade ToGrade(float value) => (Grade)Mathf.Clamp(value * 5, 0, 4);
	}
}
