
/*
 * Empty surrogate: an item group asset carries no fields of its own.
 */
namespace QuateRel.AssetLoading.Surrogates {
    public class ItemGroupAssetSurrogate {
    }
}
