/*
 * Asset holding a single Font, shared by every object that references the same asset.
 */
using UnityEngine;

namespace QuateRel
{
    [CreateAssetMenu(menuName = "Variable/Font")]
    public class FontVariable : ScriptableObject
    {
        public Font Value;
    }
}
