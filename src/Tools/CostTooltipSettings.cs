/*
 * Designer asset for the floating cost tooltip's hide animation: its duration and the alpha and
 * offset curves over normalised time.
 */
using UnityEngine;

namespace QuateRel.Tools
{
	[CreateAssetMenu(menuName = "Misc/CostTooltipSettings")]
    public class CostTooltipSettings : ScriptableObject
    {
        public AnimationCurve AlphaVsTime;
        public float Duration;
        public Vector2 Offset;
        public AnimationCurve OffsetVsTime;
    }
}
