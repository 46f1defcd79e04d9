/*
 * Names a submesh's mesh URI and its default animation, keyed by property, each a float-to-float
 * map.
 */
using System.Collections.Generic;
using UnityEngine;

namespace QuateRel.AssetLoading.Surrogates {
    public class SubmeshInfoSurrogate {
        public Dictionary<TransformAnimationProperty, Dictionary<float, float>> DefaultAnimation { get; set; }
        public string MeshUri { get; set; }
    }
}
