// Stand-in for the Unity standard image effects: ColorCorrectionLookup, the camera's colour grading through a 3D
// lookup table. It holds the shader and table the game sets and the material made from them; nothing is drawn.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
    public class ColorCorrectionLookup : MonoBehaviour
    {
        private const string LookupTableProperty = "_LookupTable";

        public Shader shader;
        public Texture3D converted3DLut;

        private Material _material;

        /// <summary>
        /// The grading material: made from the shader, again when the shader changes, with the
        /// current lookup table set on it.
        /// </summary>
        public Material Material
        {
            get
            {
                if (_material == null || _material.shader != shader)
                {
                    _material = new Material(shader);
                }

                _material.SetTexture(LookupTableProperty, converted3DLut);
                return _material;
            }
        }
    }
}
