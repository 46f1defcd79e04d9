/*
 * Describes a smoke effect: each over-lifetime dictionary maps a float key to a value, and the
 * nullable multipliers let an absent setting be told apart from zero.
 */
using System.Collections.Generic;
using UnityEngine;

namespace QuateRel.AssetLoading.Surrogates {
    public class SmokeAssetSurrogate {
        public Dictionary<float, float> AlphaOverLifetime { get; set; }
        public Dictionary<float, Color32> ColorOverLifetime { get; set; }
        public bool LegacyCurves { get; set; }
        public Vector2 Lifetime { get; set; }
        public string MeshUri { get; set; }
        public Dictionary<float, float> SizeOverLifetime { get; set; }
        public float? SizeOverLifetimeMultiplier { get; set; }
        public float? VelocityMultiplier { get; set; }
    }
}
