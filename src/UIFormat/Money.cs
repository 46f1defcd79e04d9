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
		private static Currency _currency;
		private static string _currencyUri;

		public static double ExchangeRate => Currency.ExchangeRate;

		public static string Symbol => Currency.Symbol;

		private static Currency Currency
		{
			get
			{
				string uri = GetCurrencyUri();
				// The asset is looked up again only when the chosen currency changes.
				if (_currency == null || _currencyUri != uri)
				{
					_currency = Manager<AssetLibrary>.Current.Get<Currency>(uri);
					_currencyUri = uri;
				}
				return _currency;
			}
		}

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
