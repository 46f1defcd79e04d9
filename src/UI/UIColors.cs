/*
 * Provides the fixed UI colours, grouped by usage in nested static classes. Hex strings are turned
 * into Color values once, during static initialisation. Several entries reuse those values or wrap
 * them as PanelColor or ButtonColor. Members written with => instead read the current theme from
 * ThemeManager on every access, so they follow theme changes.
 */
using UnityEngine;
using QuateRel.Theming;

namespace QuateRel.UI
{
	public static class UIColors
	{
		/// <summary>
		/// Holds the shared base swatches that the groups below copy.
		/// </summary>
		public static class Colors
		{
			/// <summary>
			/// These fields can be reassigned, but Color is a struct and the properties below
			/// copied each value at initialisation. Reassigning SolidGreen later therefore leaves
			/// PrimaryActionButton.Positive, Solid.PositiveText and Solid.ProgressFill unchanged.
			/// </summary>
			public static Color LightGray = "f2f2f2".FromHexString();
			public static Color SolidCarrot = "ff7400".FromHexString();
			public static Color SolidGray = "c3c3c3".FromHexString();
			public static Color SolidGreen = "83cf18".FromHexString();
			public static Color SolidOrange = "ffb300".FromHexString();
		}

		public static class PrimaryActionButton
		{
			public static ButtonColor Disabled { get; } = new ButtonColor("d4d4d4".FromHexString(), "767676".FromHexString());
			public static ButtonColor Negative { get; } = new ButtonColor("cc3b4a".FromHexString(), "ffffff".FromHexString());
			public static ButtonColor Positive { get; } = new ButtonColor(Colors.SolidGreen, "ffffff".FromHexString());
		}

		public static class Popup
		{
			public static Color DestructiveActionText { get; } = "c82323".FromHexString();
			public static Color SubtleText { get; } = "00000088".FromHexString();
		}

		public static class RichWindow
		{
			public static PanelColor ContentBackground { get; } = new PanelColor("e5e5e5".FromHexString(), 0f);
			public static PanelColor ContentBackgroundGlass { get; } = new PanelColor("ffffff".FromHexString(), 0.8f);
			public static PanelColor HeaderBackground { get; } = new PanelColor("1c1c1c".FromHexString(), 0.2f);
			public static PanelColor WarningHeaderBackground { get; } = new PanelColor("6d0000".FromHexString(), 0.2f);
		}

		public static class Solid
		{
			/// <summary>
			/// A plain Color is assigned here and relies on a conversion to PanelColor, so unlike
			/// the RichWindow entries it passes no second argument.
			/// </summary>
			public static PanelColor ContentBackground { get; } = Colors.LightGray;
			public static PanelColor DisabledProgressBackground { get; } = "cfcfcf".FromHexString();
			public static PanelColor DisabledProgressFill { get; } = "b2b2b2".FromHexString();
			/// <summary>
			/// The colour is looked up by key on every read and not cached, so it reflects
			/// whichever theme is current at that moment.
			/// </summary>
			public static Color DeltaNegativeColor => LazyManager<ThemeManager>.Current.Theme.GetColor("DeltaNegative");
			public static Color DeltaPositiveColor => LazyManager<ThemeManager>.Current.Theme.GetColor("DeltaPositive");
			public static PanelColor HeroBackground { get; } = Color.white;
			public static Color MoneyText { get; } = "94c52c".FromHexString();
			public static Color NegativeText { get; } = Color.red;

			public static class PrimaryActionButton
			{
				public static ButtonColor Default { get; } = new ButtonColor(Colors.LightGray, "3d3d3d".FromHexString());
				/// <summary>
				/// Reuses the top-level PrimaryActionButton values; only Default is defined
				/// separately in this group.
				/// </summary>
				public static ButtonColor Disabled { get; } = UIColors.PrimaryActionButton.Disabled;
				public static ButtonColor Negative { get; } = UIColors.PrimaryActionButton.Negative;
				public static ButtonColor Positive { get; } = UIColors.PrimaryActionButton.Positive;
			}

			public static Color PartiallyTransparentText { get; } = Color.black.WithAlpha(0.7f);
			public static Color PositiveText { get; } = Colors.SolidGreen;

			public static PanelColor ProgressBackground { get; } = "71b214".FromHexString();

			public static PanelColor ProgressFill { get; } = Colors.SolidGreen;

			public static PanelColor SecondaryContentBackground { get; } = "fafafa".FromHexString();
			public static Color SecondaryText { get; } = Colors.SolidGray;
			public static Color SemiTransparentText { get; } = Color.black.WithAlpha(0.5f);
			public static PanelColor Separator { get; } = "e5e5e5".FromHexString();
			public static Color SlightWarningText { get; } = Colors.SolidOrange;
			public static Color SubtleText { get; } = "adadad".FromHexString();
			public static Color Text { get; } = Color.black;
			public static Color TransparentText { get; } = Color.black.WithAlpha(0.5f);
			/// <summary>
			/// Trend colours, like the delta colours, are read from the current theme on each
			/// access.
			/// </summary>
			public static Color TrendNegativeColor => LazyManager<ThemeManager>.Current.Theme.GetColor("TrendNegative");
			public static Color TrendPositiveColor => LazyManager<ThemeManager>.Current.Theme.GetColor("TrendPositive");

			public static class Switch
			{
				/// <summary>
				/// Switch colours also come from the theme on every access, under the keys
				/// "SwitchOff" and "SwitchOn".
				/// </summary>
				public static Color Off => LazyManager<ThemeManager>.Current.Theme.GetColor("SwitchOff");
				public static Color On => LazyManager<ThemeManager>.Current.Theme.GetColor("SwitchOn");
			}

			public static PanelColor WarningPanel { get; } = Colors.SolidCarrot;
			public static Color WarningText { get; } = Colors.SolidCarrot;
		}
	}
}
