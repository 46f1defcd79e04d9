/*
 * Property bag for an item asset's settings. The nullable multipliers and explosion force let an
 * absent value be told apart from zero.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

namespace QuateRel.AssetLoading.Surrogates {
    public class ItemAssetSurrogate {
        public Color32 Color { get; set; }
        public float ConveyorLength { get; set; }
        public float? ExplosionForce { get; set; }
        public bool Explosive { get; set; }
        public string GroupUri { get; set; }
        public bool IsLiquid { get; set; }
        public float? LifetimeMultiplier { get; set; }
        public string MeshUri { get; set; }
        public Dictionary<string, string> MeshUris { get; set; }
        public float? PriceMultiplier { get; set; }
        public float Weight { get; set; }
    }
}
