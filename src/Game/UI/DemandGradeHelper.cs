/*
 * Maps a city demand's satisfaction grade to a display color from the current theme and to an
 * upper-case label. Any grade outside the five named ones throws ArgumentException.
 */
using System;
using UnityEngine;
using QuateRel.Cities;
using QuateRel.Theming;

namespace QuateRel.Game.UI
{
	public static class DemandGradeHelper
	{
		public static Color GetDemandGradeColor(CityDemand demand)
		{
			// Colors are looked up by name in the current theme on every call, so a theme change
			// shows up on the next call.
			return demand.SatisfactionGrade switch
			{
				Grade.VeryLow => LazyManager<ThemeManager>.Current.Theme.GetColor("DemandGradeVeryLow"), 
				Grade.Low => LazyManager<ThemeManager>.Current.Theme.GetColor("DemandGradeLow"), 
				Grade.Normal => LazyManager<ThemeManager>.Current.Theme.GetColor("DemandGradeNormal"), 
				Grade.High => LazyManager<ThemeManager>.Current.Theme.GetColor("DemandGradeHigh"), 
				Grade.VeryHigh => LazyManager<ThemeManager>.Current.Theme.GetColor("DemandGradeVeryHigh"), 
				_ => throw new ArgumentException(), 
			};
		}

		public static string GetDemandGradeText(CityDemand demand)
		{
			return demand.SatisfactionGrade switch
			{
				Grade.VeryLow => S.MinimumDemand.ToUpper(), 
				Grade.Low => S.LowDemand.ToUpper(), 
				Grade.Normal => S.MediumDemand.ToUpper(), 
				Grade.High => S.HighDemand.ToUpper(), 
				Grade.VeryHigh => S.MaximumDemand.ToUpper(), 
				_ => throw new ArgumentException(), 
			};
		}
	}
}
