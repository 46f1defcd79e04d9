/*
 * Turns a "deposit" asset into a DepositRecipe. The asset's data is first read into a
 * DepositRecipeAssetSurrogate, then its item and decoration URIs are looked up in the current
 * AssetLibrary, and a missing multiplier becomes 1.
 */
using System.Collections.Generic;
using System.Linq;
using QuateRel.AssetLoading;
using QuateRel.Buildings;
using QuateRel.Deposits;
using QuateRel.Serialization;

namespace QuateRel.Deposits.AssetLoading;

public class DepositRecipeAssetHandler : AssetHandler
{
    public override string Extension => "deposit";

    protected internal override object Import(AssetInfo assetInfo)
    {
        DepositRecipeAssetSurrogate surrogate = LoadData<DepositRecipeAssetSurrogate>(assetInfo);
        Item item = Manager<AssetLibrary>.Current.Get<Item>(surrogate.ItemUri);
        return new DepositRecipe()
        {
            AssetId = assetInfo.Id,
            DisplayName = assetInfo.GetString("DisplayName") ?? item.DisplayName,
            Item = item,
            TintColor = surrogate.TintColor,
            RadiusMultiplier = surrogate.RadiusMultiplier.GetValueOrDefault(1f),
            CapacityMultiplier = surrogate.CapacityMultiplier.GetValueOrDefault(1f),
            Decorations = surrogate.DecorationUris.Select(x => Manager<AssetLibrary>.Current.Get<Building>(x)).ToArray(),
            Tier = surrogate.Tier
        };
    }
}
