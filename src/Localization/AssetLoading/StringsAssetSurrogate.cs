/*
 * Holds a strings asset's JSON fields; inline items are kept in sorted key order.
 */
using System.Collections.Generic;

namespace QuateRel.Localization.AssetLoading {
	public class StringsAssetSurrogate {
		public string LocaleUri { get; set; }
		public string ItemsUri { get; set; }
		public SortedDictionary<string, string> Items { get; set; }
	}
}
