/*
 * Property bag for a currency's display name, symbol, exchange rate, and format strings for
 * positive and negative amounts.
 */
using Newtonsoft.Json;

namespace QuateRel.AssetLoading.Surrogates {
    public class CurrencyAssetSurrogate {
        public string DisplayName { get; set; }
        public double ExchangeRate { get; set; }
        public string NegativeFormat { get; set; }
        public string PositiveFormat { get; set; }
        public string Symbol { get; set; }

    }
}
