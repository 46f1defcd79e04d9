/*
 * Serializable collection of SoundProbability entries over audio clips, adding nothing to its
 * base.
 */
using System;

namespace QuateRel.Audio
{
    [Serializable]
    public class SoundProbabilityCollection : ProbabilityCollection<SoundProbability, UnityEngine.AudioClip>
    {
    }
}
