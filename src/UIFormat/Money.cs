using QuateRel;
using QuateRel.Game.UI.Formatting;
using QuateRel.Localization;

namespace UIFormat
{
	/// <summary>
	/// Formats amounts of money, given in dollars, in the currency of the running world. Outside a
	/// world (main menu) the player's saved currency is used, and without one the locale's default.
	/// </summary>
	public static class Money
	{
		public static double ExchangeRate => Currency.ExchangeRate;

		public static string Symbol => Currency.Symbol;

		// Looked up each time, so after the packs reload it is the asset the library holds now.
		private static Currency Currency => Manager<AssetLibrary>.Current.Get<Currency>(GetCurrencyUri());

		public static double Convert(double dollars)
		{
			return Currency.Convert(dollars);
		}

		public static string Format(double dollars)
		{
			return Currency.Format(dollars);
		}

		public static string SimplifyFormat(double dollars)
		{
			return Currency.SimplifyFormat(dollars);
		}

		private static string GetCurrencyUri()
		{
			string uri = WorldSettings.Current?.CurrencyAssetUri;
			if (uri == null)
			{
				uri = Manager<Settings>.Current.CurrencyAssetUri.Value;
			}
			if (uri == null || !Manager<AssetLibrary>.Current.TryGetAssetId(uri, out _))
			{
				uri = LazyManager<LocaleManager>.Current.Locale.DefaultCurrencyUri;
			}
			return uri;
		}
	}
}
