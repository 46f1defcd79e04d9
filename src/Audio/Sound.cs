using System;
using UnityEngine;

namespace QuateRel.Audio
{
    /// <summary>
    /// A clip with the settings SoundManager plays it with. Serializable so SoundVariable assets
    /// can hold one. SimultaneousLimit caps how many copies may play at once (0 = no cap); when
    /// the cap is reached a high-priority sound stops its oldest copy, any other is dropped.
    /// </summary>
    [Serializable]
    public class Sound
    {
        public AudioClip Clip;

        public bool IsHighPriority;

        public int SimultaneousLimit;

        public float Volume = 1f;
    }
}
