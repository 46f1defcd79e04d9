// Stand-in for the Unity Standard Assets image effect ColorCorrectionLookup (UnityStandardAssets.ImageEffects):
// a camera component grading colours through a 3D lookup texture. Headless, nothing is drawn; the
// component keeps its shader and lookup table and builds the material that carries them.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
    public class ColorCorrectionLookup : MonoBehaviour
    {
        public Texture3D converted3DLut;

        public Shader shader;

        private Material _material;
        private Texture3D _materialLut;

        /// <summary>
        /// The grading material: the shader with the lookup table bound as "_ClutTex". It is
        /// rebuilt when the shader changes and refreshed when the table changes.
        /// </summary>
        public Material Material
        {
            get
            {
                if (_material == null || _material.shader != shader)
                {
                    _material = new Material(shader);
                    _materialLut = null;
                }

                if (_materialLut != converted3DLut)
                {
                    _material.SetTexture("_ClutTex", converted3DLut);
                    _materialLut = converted3DLut;
                }

                return _material;
            }
        }
    }
}
