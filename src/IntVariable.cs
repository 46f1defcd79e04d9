/*
 * Asset holding a single int, shared by every object that references the same asset.
 */
using UnityEngine;

namespace QuateRel
{
    [CreateAssetMenu(menuName = "Variable/int")]
    public class IntVariable : ScriptableObject
    {
        public int Value;
    }
}
