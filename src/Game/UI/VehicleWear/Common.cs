/*
 * Maps vehicle wear, condition, reliability and service frequency values to the colors and
 * localized strings that the wear UI shows. Condition, service frequency and raw wear colors are
 * looked up in the current theme by key. Reliability uses the five fixed colors declared here.
 * Each enum mapper throws ArgumentOutOfRangeException for a value outside its listed cases.
 */
using UnityEngine;
using QuateRel.Theming;
using QuateRel.Tracks;

namespace QuateRel.Game.UI.VehicleWear {
    public static class Common {
        /// <summary>
        /// Built once from hex strings when the class is first initialized, so unlike the theme
        /// lookups below these do not follow theme changes.
        /// </summary>
        public static Color HighReliabilityColor { get; } = ColorHelper.FromHexString("a7d900");
        public static Color LowReliabilityColor { get; } = ColorHelper.FromHexString("d99d00");
        public static Color NormalReliabilityColor { get; } = ColorHelper.FromHexString("d7d900");
        public static Color VeryHighReliabilityColor { get; } = ColorHelper.FromHexString("52d900");
        public static Color VeryLowReliabilityColor { get; } = ColorHelper.FromHexString("d96000");

        /// <summary>
        /// Three conditions share the normal key, so only Bad and VeryBad stand out. The theme is
        /// read on every call, so a replaced theme takes effect on the next lookup.
        /// </summary>
        public static Color GetConditionColor(VehicleUnitCondition condition) {
            Theme theme = LazyManager<ThemeManager>.Current.Theme;
            switch (condition) {
                case VehicleUnitCondition.VeryGood:
                case VehicleUnitCondition.Good:
                case VehicleUnitCondition.Normal:
                    return theme.GetColor("VehicleWearNormal");
                case VehicleUnitCondition.Bad:
                    return theme.GetColor("VehicleWearBad");
                case VehicleUnitCondition.VeryBad:
                    return theme.GetColor("VehicleWearVeryBad");
                default:
                    // Thrown for values outside the five named conditions, such as an unnamed
                    // integer cast to the enum.
                    throw new System.ArgumentOutOfRangeException(nameof(condition), condition, null);
            }
        }

        /// <summary>
        /// Unlike the color mapping, this gives each of the five conditions its own string.
        /// </summary>
        public static DisplayString GetConditionString(VehicleUnitCondition condition) {
            switch (condition) {
                case VehicleUnitCondition.VeryBad:
                    return S.VehicleWearConditionVeryBad;
                case VehicleUnitCondition.Bad:
                    return S.VehicleWearConditionBad;
                case VehicleUnitCondition.Normal:
                    return S.VehicleWearConditionNormal;
                case VehicleUnitCondition.Good:
                    return S.VehicleWearConditionGood;
                case VehicleUnitCondition.VeryGood:
                    return S.VehicleWearConditionVeryGood;
                default:
                    throw new System.ArgumentOutOfRangeException(nameof(condition), condition, null);
            }
        }

        /// <summary>
        /// Returns the static colors above rather than theme colors, one per grade.
        /// </summary>
        public static Color GetReliabilityColor(ReliabilityGrade reliability) {
            switch (reliability) {
                case ReliabilityGrade.VeryLow:
                    return VeryLowReliabilityColor;
                case ReliabilityGrade.Low:
                    return LowReliabilityColor;
                case ReliabilityGrade.Normal:
                    return NormalReliabilityColor;
                case ReliabilityGrade.High:
                    return HighReliabilityColor;
                case ReliabilityGrade.VeryHigh:
                    return VeryHighReliabilityColor;
                default:
                    throw new System.ArgumentOutOfRangeException(nameof(reliability), reliability, null);
            }
        }

        public static DisplayString GetReliabilityString(ReliabilityGrade reliability) {
            switch (reliability) {
                case ReliabilityGrade.VeryLow:
                    return S.ReliabilityGradeVeryLow;
                case ReliabilityGrade.Low:
                    return S.ReliabilityGradeLow;
                case ReliabilityGrade.Normal:
                    return S.ReliabilityGradeNormal;
                case ReliabilityGrade.High:
                    return S.ReliabilityGradeHigh;
                case ReliabilityGrade.VeryHigh:
                    return S.ReliabilityGradeVeryHigh;
                default:
                    throw new System.ArgumentOutOfRangeException(nameof(reliability), reliability, null);
            }
        }

        /// <summary>
        /// Frequent and Normal share the normal key, Rare uses the bad key and Never uses the very
        /// bad key, which matches the three-level scale of GetConditionColor and GetWearColor.
        /// </summary>
        public static Color GetServiceIntervalColor(VehicleServiceFrequency frequency) {
            Theme theme = LazyManager<ThemeManager>.Current.Theme;
            switch (frequency) {
                case VehicleServiceFrequency.Normal:
                case VehicleServiceFrequency.Frequent:
                    return theme.GetColor("VehicleWearNormal");
                case VehicleServiceFrequency.Rare:
                    return theme.GetColor("VehicleWearBad");
                case VehicleServiceFrequency.Never:
                    return theme.GetColor("VehicleWearVeryBad");
                default:
                    throw new System.ArgumentOutOfRangeException(nameof(frequency), frequency, null);
            }
        }

        /// <summary>
        /// Each frequency gets its own string; the callers upper-case it themselves.
        /// </summary>
        public static DisplayString GetServiceIntervalString(VehicleServiceFrequency frequency) {
            switch (frequency) {
                case VehicleServiceFrequency.Normal:
                    return S.VehicleWearServiceIntervalNormal;
                case VehicleServiceFrequency.Frequent:
                    return S.VehicleWearServiceIntervalFrequent;
                case VehicleServiceFrequency.Rare:
                    return S.VehicleWearServiceIntervalRare;
                case VehicleServiceFrequency.Never:
                    return S.VehicleWearServiceIntervalNever;
                default:
                    throw new System.ArgumentOutOfRangeException(nameof(frequency), frequency, null);
            }
        }

        /// <summary>
        /// Picks one of three theme keys by threshold: below 0.8 is normal, from 0.8 up to but not
        /// including 1.0 is bad, and 1.0 or more is very bad. For example, 0.79 gives normal, 0.8
        /// gives bad and 1.2 gives very bad. A NaN fails both comparisons and also lands on very
        /// bad.
        /// </summary>
        public static Color GetWearColor(float wear) {
            Theme theme = LazyManager<ThemeManager>.Current.Theme;
            if (wear < 0.8f) {
                return theme.GetColor("VehicleWearNormal");
            } else if (wear < 1.0f) {
                return theme.GetColor("VehicleWearBad");
            } else {
                return theme.GetColor("VehicleWearVeryBad");
            }
        }
    }
}
