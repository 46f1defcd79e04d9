/*
 * Asset that bundles references to shared font, font size and text alignment assets into one text
 * style.
 */
using UnityEngine;

namespace QuateRel
{
    [CreateAssetMenu(menuName = "Variable/FontStyle")]
    public class FontStyleVariable : ScriptableObject
    {
        public FontVariable Font;
        public IntVariable FontSize;
        public TextAnchorVariable Alignment;
    }
}
