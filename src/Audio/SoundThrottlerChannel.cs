/*
 * Lists throttler channels; Unset is 0 and so the default.
 */
using UnityEngine;

namespace QuateRel.Audio
{
    public enum SoundThrottlerChannel
    {
        Unset,
        Horn
    }
}
