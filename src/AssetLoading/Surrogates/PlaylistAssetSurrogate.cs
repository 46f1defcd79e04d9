/*
 * Lists a playlist's tracks with a random flag and an integer interlude value.
 */
using UnityEngine;
using QuateRel.Audio;

namespace QuateRel.AssetLoading.Surrogates {
    public class PlaylistAssetSurrogate {
        public int Interlude { get; set; }
        public bool Random { get; set; }
        public string[] Tracks { get; set; }
    }
}
