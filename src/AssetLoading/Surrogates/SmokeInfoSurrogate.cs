/*
 * Places a smoke asset, named by URI, at a position.
 */
using UnityEngine;

namespace QuateRel.AssetLoading.Surrogates {
    public class SmokeInfoSurrogate {
        public Vector3 Position { get; set; }
        public string Uri { get; set; }
    }
}
