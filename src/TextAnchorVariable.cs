/*
 * Asset holding a single TextAnchor, shared by every object that references the same asset.
 */
using UnityEngine;

namespace QuateRel
{
    [CreateAssetMenu(menuName = "Variable/TextAnchor")]
    public class TextAnchorVariable : ScriptableObject
    {
        public TextAnchor Value;
    }
}
