/*
 * Chooses the active Locale and keeps related settings in step with it. Before the manager is
 * initialized, FindCurrentLocale requires the default locale asset. It then tries the override
 * from Settings, then auto-detection, then the default, and fills gaps in a non-default choice
 * from the default. OnInitialize stores that choice and writes its Steam language code to
 * Settings.
 */
using System.Linq;
using UnityEngine;
using QuateRel.Integrations.Steam;

namespace QuateRel.Localization {
	public class LocaleManager : LazyManager<LocaleManager> {
		public static readonly string DefaultLocaleAssetUri = "base/en.locale";
		/// <summary>
		/// Set by SetLocaleChangedFlag and cleared by the next OnInitialize, which then resets the
		/// names and currency asset choices.
		/// </summary>
		private static bool _localeChanged;

		public Locale Locale { get; private set; }

		public static Locale FindCurrentLocale() {
			if (IsInitialized) {
				return Current.Locale;
			}

			Locale locale = null;
			// Without the default locale asset the method returns null, even if an override or a
			// detected locale exists.
			if (!TryGetLocale(DefaultLocaleAssetUri, out var defaultLocale)) {
				return null;
			}

			var overrideAssetUri = Manager<Settings>.Current.LocaleOverride.Value;
			if (overrideAssetUri != null) {
				if (TryGetLocale(overrideAssetUri, out var overriden)) {
					locale = overriden;
				}
				else {
					new Logger<LocaleManager>().LogWarning("Override locale not found: " + overrideAssetUri);
				}
			}

			if (locale == null) {
				locale = AutoDetectLocale() ?? defaultLocale;
			}

			// Filling the chosen locale's missing keys from the default means later GetString
			// calls fail only for keys absent from both.
			if (locale != defaultLocale) {
				locale.CopyMissingStrings(defaultLocale);
			}

			return locale;
		}

		public static void SetLocaleChangedFlag() {
			_localeChanged = true;
		}

		protected override void OnInitialize() {
			Locale = FindCurrentLocale();
			using (Manager<Settings>.Current.BatchSet()) {
				Manager<Settings>.Current.SteamLanguageCode.Value = Locale.SteamLanguageCode;
				if (_localeChanged) {
					Manager<Settings>.Current.NamesAssetUri.Value = null;
					Manager<Settings>.Current.CurrencyAssetUri.Value = null;
					_localeChanged = false;
				}
			}
		}

		/// <summary>
		/// Considers only locales that are neither Beta nor Hidden, ordered by LanguageCode. When
		/// Steam is initialized, it returns the first locale whose SteamLanguageCode equals the
		/// Steam game language; otherwise it returns the first whose SystemLanguage equals
		/// Application.systemLanguage. With Steam running, the system language is never consulted,
		/// and a miss returns null.
		/// </summary>
		private static Locale AutoDetectLocale() {
			var assets = Manager<AssetLibrary>.Current.GetAll<Locale>();
			string steamLanguage = null;
			if (Manager<SteamManager>.Current.Initialized) {
				steamLanguage = Steamworks.SteamApps.GetCurrentGameLanguage();
			}

			return assets
				.Where(x => !x.Beta && !x.Hidden)
				.OrderBy(x => x.LanguageCode)
				.FirstOrDefault(x => steamLanguage == null ? x.SystemLanguage == Application.systemLanguage : x.SteamLanguageCode == steamLanguage);
		}

		/// <summary>
		/// Returns false when there is no AssetLibrary or the URI has no asset id.
		/// </summary>
		private static bool TryGetLocale(string localeAssetUri, out Locale locale) {
			if (Manager<AssetLibrary>.Current != null && Manager<AssetLibrary>.Current.TryGetAssetId(localeAssetUri, out var localeId)) {
				return Manager<AssetLibrary>.Current.TryGet(localeId, out locale);
			}

			locale = null;
			return false;
		}
	}
}
