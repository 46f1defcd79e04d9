/*
 * Palette stored as a flat array of 32-bit colors.
 */
using System;
using Newtonsoft.Json;
using UnityEngine;

namespace QuateRel.AssetLoading.Surrogates {
    [Obsolete("Replaced with OBJ metadata")]
    public class PaletteSurrogate {
        public Color32[] Colors { get; set; }
    }
}
