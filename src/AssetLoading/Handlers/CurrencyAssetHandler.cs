/*
 * Reads a "currency" asset's surrogate and copies its display name, symbol, exchange rate and
 * positive and negative formats into a new Currency, with no lookups or defaults.
 */
using QuateRel.AssetLoading.Surrogates;
using QuateRel.Game.UI.Formatting;

namespace QuateRel.AssetLoading.Handlers {
  public class CurrencyAssetHandler : AssetHandler {
    public override string Extension => "currency";

    protected internal override object Import(AssetInfo assetInfo) {
      var surrogate = LoadData<CurrencyAssetSurrogate>(assetInfo);
      return new Currency {
        DisplayName = surrogate.DisplayName,
        Symbol = surrogate.Symbol,
        ExchangeRate = surrogate.ExchangeRate,
        PositiveFormat = surrogate.PositiveFormat,
        NegativeFormat = surrogate.NegativeFormat
      };
    }
  }
}
