/*
 * Imports assets with the locale extension by loading the JSON into a LocaleAssetSurrogate and
 * copying it into a new Locale. That Locale's string table starts empty; StringsAssetHandler fills
 * it later when it imports strings assets that name this locale.
 */
using System.Globalization;
using QuateRel.AssetLoading;

namespace QuateRel.Localization.AssetLoading {
	public class LocaleAssetHandler : AssetHandler {
		public override string Extension => "locale";

		protected internal override object Import(AssetInfo assetInfo) {
			var surrogate = LoadData<LocaleAssetSurrogate>(assetInfo);
			return new Locale {
				AssetUri = assetInfo.Uri,
				CultureInfo = new CultureInfo(surrogate.LanguageCode),
				DisplayName = surrogate.DisplayName,
				LanguageCode = surrogate.LanguageCode,
				SystemLanguage = surrogate.SystemLanguage,
				SteamLanguageCode = surrogate.SteamLanguage,
				DefaultCurrencyUri = surrogate.DefaultCurrencyUri,
				DefaultNamesUri = surrogate.DefaultNamesUri,
				DateFormat = surrogate.DateFormat,
				Beta = surrogate.Beta,
				Hidden = surrogate.Hidden
			};
		}
	}
}
