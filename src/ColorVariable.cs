/*
 * Asset holding a single Color, shared by every object that references the same asset.
 */
using UnityEngine;

namespace QuateRel
{
    [CreateAssetMenu(menuName = "Variable/Color")]
    public class ColorVariable : ScriptableObject
    {
        public Color Value;
    }
}
