using UnityEngine;

namespace QuateRel
{
    /// <summary>
    /// Stores a curve as an asset so several objects can share it.
    /// </summary>
    [CreateAssetMenu]
    public class AnimationCurveContainer : ScriptableObject
    {
        public AnimationCurve Value;
    }
}
