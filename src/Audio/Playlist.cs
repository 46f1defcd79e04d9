using UnityEngine;

namespace QuateRel.Audio
{
    /// <summary>
    /// Music loaded from a ".playlist" asset: the tracks, whether they are shuffled, and the
    /// seconds of silence between two tracks.
    /// </summary>
    public class Playlist
    {
        public int Interlude { get; set; }

        public bool Random { get; set; }

        public AudioClip[] Tracks { get; set; }
    }
}
