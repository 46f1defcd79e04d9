// Stand-in for the Unity standard image effects: TiltShift, the camera's tilt-shift blur. It holds the values the
// game sets and draws nothing.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
    public class TiltShift : MonoBehaviour
    {
        public float blurArea;
        public float maxBlurSize;
    }
}
