/*
 * Pairs a sound asset URI with a time value.
 */
namespace QuateRel.AssetLoading.Surrogates {
    public class SoundInfoSurrogate {
        public string SoundUri { get; set; }
        public float Time { get; set; }
    }
}
