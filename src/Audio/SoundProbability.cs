/*
 * Serializable probability entry whose value is an audio clip, adding nothing to its base.
 */
using System;
using UnityEngine;

namespace QuateRel.Audio
{
    [Serializable]
    public class SoundProbability : ValueProbabilityBase<AudioClip>
    {
    }
}
