// Stand-in for the Unity standard image effects: VignetteAndChromaticAberration, the camera's vignette. It holds the
// intensity the game sets and draws nothing.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
    public class VignetteAndChromaticAberration : MonoBehaviour
    {
        public float intensity;
    }
}
