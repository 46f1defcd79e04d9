/*
 * Holds one language's settings and its string table, which StringsAssetHandler fills through
 * AddString and other code reads through GetString or TryGetString. CopyMissingStrings lets a
 * locale fall back to another locale's entries for keys it lacks. Current returns the locale
 * chosen by LocaleManager.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using QuateRel.AssetLoading;
using QuateRel.AssetManagement;

namespace QuateRel.Localization {
	public class Locale {
		public static Locale Current => LazyManager<LocaleManager>.Current.Locale;

		private readonly Dictionary<string, DisplayString> _items = new Dictionary<string, DisplayString>();
		public string AssetUri { get; set; }
		public string LanguageCode { get; set; }
		public CultureInfo CultureInfo { get; set; }
		/// <summary>
		/// Counts only strings that AddString receives from a BasePack asset; entries copied by
		/// CopyMissingStrings are not counted.
		/// </summary>
		public int StringsCount { get; private set; }
		public string DisplayName { get; set; }
		public string DefaultCurrencyUri { get; set; }
		public string DefaultNamesUri { get; set; }
		public string DateFormat { get; set; }
		public SystemLanguage? SystemLanguage { get; set; }
		public string SteamLanguageCode { get; set; }
		public bool Beta { get; set; }
		public bool Hidden { get; set; }

		/// <summary>
		/// Dictionary.Add throws on a duplicate key, so each key can be added only once per locale.
		/// </summary>
		public void AddString(string key, string value, AssetInfo assetInfo) {
			_items.Add(key, new DisplayString(value));
			if (assetInfo.Pack is BasePack) {
				StringsCount++;
			}
		}

		/// <summary>
		/// Copies entries only for keys this locale lacks and logs each one; keys it already holds
		/// keep their own text.
		/// </summary>
		public void CopyMissingStrings(Locale locale) {
			foreach (var key in locale._items.Keys) {
				if (!_items.ContainsKey(key)) {
					_items.Add(key, locale.GetString(key));
					Debug.Log("Key " + key + " missing in " + AssetUri);
				}
			}
		}

		public string FormatDate(DateTime dateTime) {
			return dateTime.ToString(DateFormat, CultureInfo);
		}

		/// <summary>
		/// Throws ArgumentException for an unknown key; TryGetString is the non-throwing form.
		/// </summary>
		public DisplayString GetString(string key) {
			if (!_items.TryGetValue(key, out var displayString)) {
				throw new ArgumentException(key + " key not found");
			}

			return displayString;
		}

		public bool TryGetString(string key, out DisplayString value) {
			return _items.TryGetValue(key, out value);
		}
	}
}
