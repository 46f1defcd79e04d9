using System.Collections.Generic;
using UnityEngine;
using QuateRel.Game.UI;

namespace QuateRel
{
    /// <summary>
    /// A kind of cargo (ore, goods, passengers, liquids...) loaded from an ".item" asset by
    /// ItemAssetHandler. One instance exists per asset, so items are compared by reference.
    /// </summary>
    public class Item
    {
        /// <summary>
        /// Tag under which the single MeshUri mesh is stored in Meshes.
        /// </summary>
        public const string DefaultMeshTag = "default";

        public int AssetId { get; set; }

        public string AssetUri { get; set; }

        public Color Color { get; set; }

        /// <summary>
        /// Length one cargo of this item takes up on a conveyor belt.
        /// </summary>
        public float ConveyorLength { get; set; }

        public DisplayString DisplayName { get; set; }

        public bool Explosive { get; set; }

        public float? ExplosiveStrength { get; set; }

        public ItemGroup Group { get; set; }

        public bool IsLiquid { get; set; }

        /// <summary>
        /// World time in seconds after which waiting cargo of this item expires. LifetimeMultiplier
        /// counts game months; zero (the default) means the cargo never expires.
        /// </summary>
        public float Lifetime => LifetimeMultiplier > 0f ? TimeManager.MonthsToGameSeconds(LifetimeMultiplier) : 0f;

        public float LifetimeMultiplier { get; set; }

        public Mesh Mesh { get; set; }

        /// <summary>
        /// Meshes by tag, used by storages that show a particular look of the item.
        /// </summary>
        public Dictionary<string, Mesh> Meshes { get; } = new Dictionary<string, Mesh>();

        public float PriceMultiplier { get; set; } = 1f;

        /// <summary>
        /// Weight of one unit in kilograms (the asset gives tonnes).
        /// </summary>
        public float Weight { get; set; }

        /// <summary>
        /// Moves the camera to the nearest place this item comes from.
        /// </summary>
        public void Reveal(Vector3 closestTo)
        {
            RevealItemOriginHelper.Reveal(this, closestTo);
        }

        public override string ToString()
        {
            return AssetUri ?? base.ToString();
        }
    }
}
