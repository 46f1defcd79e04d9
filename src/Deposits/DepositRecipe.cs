/*
 * Resolved deposit type built by DepositRecipeAssetHandler; Deposit reads its radius and capacity
 * multipliers, tint color and alpha, and decoration buildings.
 */
using UnityEngine;
using QuateRel.Buildings;

namespace QuateRel.Deposits;

public class DepositRecipe
{
    public int AssetId { get; set; }

    public float CapacityMultiplier { get; set; }

    public Building[] Decorations { get; set; }

    public DisplayString DisplayName { get; set; }

    public Item Item { get; set; }

    public float RadiusMultiplier { get; set; }

    public int Tier { get; set; }

    public Color TintColor { get; set; }
}
