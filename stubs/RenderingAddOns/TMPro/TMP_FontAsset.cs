// Stand-in for TextMeshPro: TMP_FontAsset, a font asset the game loads from its resources. Nothing is drawn with it.
using UnityEngine;

namespace TMPro
{
    public class TMP_FontAsset : ScriptableObject
    {
    }
}
