/*
 * Imports strings assets by adding their entries to a Locale looked up through LocaleUri, so that
 * locale asset must already be in the library. Entries come first from a separately loaded JSON
 * object named by ItemsUri, then from the inline Items map. The import itself returns no asset
 * object.
 */
using System.Linq;
using Newtonsoft.Json.Linq;
using QuateRel.AssetLoading;

namespace QuateRel.Localization.AssetLoading {
	public class StringsAssetHandler : AssetHandler {
		public override string Extension => "strings";

		protected internal override object Import(AssetInfo assetInfo) {
			var surrogate = LoadData<StringsAssetSurrogate>(assetInfo);
			var locale = Manager<AssetLibrary>.Current.Get<Locale>(surrogate.LocaleUri);
			if (surrogate.ItemsUri != null) {
				var items = Manager<AssetLibrary>.Current.Get<JObject>(surrogate.ItemsUri);
				foreach (var item in items) {
					// Locale.AddString throws on a key it already holds, so a key that appears in
					// both sources, or in two strings assets, fails the import.
					locale.AddString(LowerAssetUriKey(item.Key), item.Value.Value<string>(), assetInfo);
				}
			}

			if (surrogate.Items != null) {
				foreach (var item in surrogate.Items) {
					locale.AddString(LowerAssetUriKey(item.Key), item.Value, assetInfo);
				}
			}

			return null;
		}

		/// <summary>
		/// Lower-cases only the part before '#': Base/Foo.item#Title becomes base/foo.item#Title,
		/// and a key without '#' is returned unchanged.
		/// </summary>
		private string LowerAssetUriKey(string key) {
			if (key.Contains('#')) {
				var key1 = key.Split('#');
				return key1[0].ToLower() + '#' + key1[1];
			}

			return key;
		}
	}
}
