/*
 * Central lookup of colors for build previews, selections, locked regions, profit tints, warnings
 * and company tints. Most values are looked up by key in ThemeManager.Current.Theme on every read,
 * so they follow the current theme whenever it changes. A few are fixed once at static
 * initialization from hex strings or Unity constants. The white-mode company tints are blended
 * from Company.Current's color each time they are read.
 */
using QuateRel.Theming;
using UnityEngine;

namespace QuateRel
{
    public static class GameColors
    {
        public static Color AlreadyBuildTintColor => ThemeManager.Current.Theme.GetColor("AlreadyBuildTint");

        public static Color BuildAllowedSelectionColor => ThemeManager.Current.Theme.GetColor("BuildAllowedSelection");

        public static Color BuildAllowedTintColor => ThemeManager.Current.Theme.GetColor("BuildAllowedTint");

        public static Color BuildBlockedSelectionColor => ThemeManager.Current.Theme.GetColor("BuildBlockedSelection");

        public static Color BuildBlockedTintColor => ThemeManager.Current.Theme.GetColor("BuildBlockedTint");

        /// <summary>
        /// A property written as { get; } = runs its initializer once, when the class is first
        /// used. A =&gt; property instead parses or looks up its value again on each read.
        /// </summary>
        public static Color CityColor { get; } = ColorHelper.FromHexString("f87000");

        public static Color DeadColor { get; } = Color.gray;

        public static Color DepositColor { get; } = ColorHelper.FromHexString("88bd0d");

        /// <summary>
        /// The =&gt; here parses the hex string again on every read. The result never changes, but
        /// each read pays for the parse.
        /// </summary>
        public static Color ErrorColor => ColorHelper.FromHexString("cd2323");

        public static Color LockedColor { get; } = Color.gray;

        public static Color LockedRegionBorderColor => ThemeManager.Current.Theme.GetColor("LockedRegionBorder");

        public static Color LockedRegionCanUnlockBorderColor => ThemeManager.Current.Theme.GetColor("LockedRegionCanUnlockBorder");

        public static Color MaxProfitTintColor => ThemeManager.Current.Theme.GetColor("MaxProfitTint");

        public static Color MinProfitTintColor => ThemeManager.Current.Theme.GetColor("MinProfitTint");

        public static Color MoneyColor { get; } = ColorHelper.FromHexString("c3ff47");

        public static Color RemoveSelectionColor => ThemeManager.Current.Theme.GetColor("RemoveSelection");

        public static Color RemoveTintColor => ThemeManager.Current.Theme.GetColor("RemoveTint");

        public static Color TrackHandleColor => ThemeManager.Current.Theme.GetColor("TrackHandle");

        public static Color WarningColor => ColorHelper.FromHexString("ffdd00");

        public static Color WarningIndicatorForegroundColor => new Color32(60, 60, 60, 255);

        public static Color WhiteModeBuildAllowedColor => ThemeManager.Current.Theme.GetColor("WhiteModeBuildAllowed");

        public static Color WhiteModeBuildBlockedColor => ThemeManager.Current.Theme.GetColor("WhiteModeBuildBlocked");

        /// <summary>
        /// Alpha 0.75 weights the company color at three quarters against the fixed grey (0.75,
        /// 0.75, 0.75). GetOpaqueTintColor then forces the result fully opaque.
        /// </summary>
        public static Color WhiteModeCompanyTintColor => GetOpaqueTintColor(Company.Current.Color.WithAlpha(0.75f));

        /// <summary>
        /// Example with a pure red company color at alpha 0.2: Lerp gives r = 0.75 + (1 − 0.75) ×
        /// 0.2 = 0.8 and g = b = 0.75 − 0.75 × 0.2 = 0.6. Alpha is then set to 1, giving an opaque
        /// (0.8, 0.6, 0.6).
        /// </summary>
        public static Color WhiteModeSubtleCompanyTintColor => GetOpaqueTintColor(Company.Current.Color.WithAlpha(0.2f));

        /// <summary>
        /// Both pickers map a validity flag to the allowed or blocked theme color, looked up fresh
        /// from the current theme on each call.
        /// </summary>
        public static Color GetBuildSelectionColor(bool canBuild) => canBuild ? BuildAllowedSelectionColor : BuildBlockedSelectionColor;

        public static Color GetBuildTintColor(bool isValid) => isValid ? BuildAllowedTintColor : BuildBlockedTintColor;

        /// <summary>
        ///     Returns opaque version of the specified color, blending with the common white mode background color.
        /// </summary>
        public static Color GetOpaqueTintColor(Color color) =>
            Color.Lerp(new Color(0.75f, 0.75f, 0.75f), color, color.a).WithAlpha(1f);

        /// <summary>
        /// This is the white-mode counterpart of GetBuildSelectionColor and follows the same
        /// flag-to-theme-key choice.
        /// </summary>
        public static Color GetWhiteModeBuildColor(bool canBuild) => canBuild ? WhiteModeBuildAllowedColor : WhiteModeBuildBlockedColor;
    }
}
