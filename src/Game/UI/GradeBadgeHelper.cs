/*
 * Extension methods that map each of the five city grades to a theme color and a display string.
 * The two switches pair the same names: VeryLow with Awful, Low with Bad, Normal with Average,
 * High with Good and VeryHigh with Excellent.
 */
namespace QuateRel.Game.UI
{
  using System;
  using Cities;
  using UI;
  using UnityEngine;

  public static class GradeBadgeHelper
  {
    public static Color GetColor(this Grade grade)
    {
      Color color;

      switch (grade)
      {
        case Grade.VeryLow:
          // The color is looked up from the current theme on every call, not cached, so each call
          // reflects whichever theme is active at that moment.
          color = LazyManager<QuateRel.Theming.ThemeManager>.Current.Theme.GetColor("CityGradeAwful");
          break;
        case Grade.Low:
          color = LazyManager<QuateRel.Theming.ThemeManager>.Current.Theme.GetColor("CityGradeBad");
          break;
        case Grade.Normal:
          color = LazyManager<QuateRel.Theming.ThemeManager>.Current.Theme.GetColor("CityGradeAverage");
          break;
        case Grade.High:
          color = LazyManager<QuateRel.Theming.ThemeManager>.Current.Theme.GetColor("CityGradeGood");
          break;
        case Grade.VeryHigh:
          color = LazyManager<QuateRel.Theming.ThemeManager>.Current.Theme.GetColor("CityGradeExcellent");
          break;
        default:
          // Any grade outside the five listed values throws, in both methods.
          throw new ArgumentOutOfRangeException(nameof(grade));
      }

      return color;
    }

    public static DisplayString GetDisplayString(this Grade grade)
    {
      DisplayString result;

      switch (grade)
      {
        case Grade.VeryLow:
          result = S.CityGradeAwful;
          break;
        case Grade.Low:
          result = S.CityGradeBad;
          break;
        case Grade.Normal:
          result = S.CityGradeAverage;
          break;
        case Grade.High:
          result = S.CityGradeGood;
          break;
        case Grade.VeryHigh:
          result = S.CityGradeExcellent;
          break;
        default:
          throw new ArgumentOutOfRangeException(nameof(grade));
      }

      return result;
    }
  }
}
