/*
 * Asset holding one Sound, creatable from the Variable/Sound menu and converting implicitly to
 * that Sound.
 */
using UnityEngine;

namespace QuateRel.Audio
{
    [CreateAssetMenu(menuName = "Variable/Sound")]
    public class SoundVariable : ScriptableObject
    {
        public Sound Value;

        public static implicit operator Sound(SoundVariable variable)
        {
            return variable.Value;
        }
    }
}
