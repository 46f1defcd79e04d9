/*
 * Asset holding a single float, shared by every object that references the same asset.
 */
using UnityEngine;

namespace QuateRel
{
    [CreateAssetMenu(menuName = "Variable/float")]
    public class FloatVariable : ScriptableObject
    {
        public float Value;
    }
}
