/*
 * Raw deposit asset data before its URIs are resolved; a null multiplier later becomes 1.
 */
using UnityEngine;
using QuateRel.Deposits;

namespace QuateRel.Deposits.AssetLoading;

public class DepositRecipeAssetSurrogate
{
    public float? CapacityMultiplier { get; set; }

    public string[] DecorationUris { get; set; }

    public string ItemUri { get; set; }

    public float? RadiusMultiplier { get; set; }

    public int Tier { get; set; }

    public Color32 TintColor { get; set; }
}
