/*
 * Describes the JSON layout of a locale asset, which LocaleAssetHandler copies into a Locale.
 * SystemLanguage is optional and written as an enum name string.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Serialization;
using UnityEngine;

namespace QuateRel.Localization.AssetLoading {
	public class LocaleAssetSurrogate {
		public string LanguageCode { get; set; }
		public string DisplayName { get; set; }
		
		[JsonConverter(typeof(StringEnumConverter), new object[] { typeof(SystemLanguageNamingStrategy) })]
		public SystemLanguage? SystemLanguage { get; set; }

		public string DefaultCurrencyUri { get; set; }
		public string DefaultNamesUri { get; set; }
		public string DateFormat { get; set; }
		public string SteamLanguage { get; set; }
		public bool Beta { get; set; }
		public bool Hidden { get; set; }

		/// <summary>
		/// StringEnumConverter applies this to enum member names: the member named Hugarian is read
		/// and written as the text Hungarian, and every other member keeps its own name.
		/// </summary>
		private class SystemLanguageNamingStrategy : NamingStrategy {
			protected override string ResolvePropertyName(string name) {
				if (name == "Hugarian") {
					return "Hungarian";
				}

				return name;
			}
		}
	}
}
