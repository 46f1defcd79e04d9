/*
 * Asset that groups references to four shared color assets, named for the normal, highlighted,
 * pressed and disabled states.
 */
using UnityEngine;

namespace QuateRel
{
    [CreateAssetMenu(menuName = "Variable/ColorBlock")]
    public class ColorBlockVariable : ScriptableObject
    {
        public ColorVariable NormalColor;
        public ColorVariable HighlightedColor;
        public ColorVariable PressedColor;
        public ColorVariable DisabledColor;
    }
}
