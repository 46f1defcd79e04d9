using UnityEngine;
using QuateRel;

namespace QuateRel.Tracks.Conveyors
{
    /// <summary>
    /// Represents the conveyor belt material cache.
    /// </summary>
    public class ConveyorBeltMaterialManager : LazyManager<ConveyorBeltMaterialManager>
    {
        /// <summary>
        /// The two keywords form a pair, and exactly one of them is enabled on each material.
        /// </summary>
        private const string IgnoreWhiteModeOffKeyword = "IGNORE_WHITE_MODE_OFF";
        private const string IgnoreWhiteModeOnKeyword = "IGNORE_WHITE_MODE_ON";

        private static readonly int _conveyorSpeedPropertyId = Shader.PropertyToID("_ConveyorSpeed");
        private static readonly int _tintColorPropertyId = Shader.PropertyToID("_TintColor");
        private static readonly int _zBiasPropertyId = Shader.PropertyToID("_ZBias");

        /// <summary>
        /// One material is kept per distinct speed, tint and white-mode combination, so the same
        /// combination always gets the same shared instance.
        /// </summary>
        private readonly LazyDictionary3<float, Color?, bool, Material> _cache =
            new LazyDictionary3<float, Color?, bool, Material>();

        /// <summary>
        /// Get a material with the specified conveyor speed(including the direction sign), tint color and ignore the white mode flag.
        /// </summary>
        /// <returns>The conveyor belt material</returns>
        public Material Get(float speed, Color? tintColor, bool ignoreWhiteMode = false) => _cache[speed, tintColor, ignoreWhiteMode];

        /// <summary>
        /// Called when the instance should deinitialize itself.
        /// Destroys all cached materials.
        /// </summary>
        protected override void OnDeinitialize()
        {
            foreach (var material in _cache.Values)
            {
                // The cached materials are created by this class, so it destroys them here.
                Object.Destroy(material);
            }
        }

        /// <summary>
        /// Called when the instance should initialize itself.
        /// Sets the inflation delegate.
        /// </summary>
        protected override void OnInitialize()
        {
            // Since these values cannot be changed later, the materials are
            // inflated based on the key - speed/color/ignore white mode.
            Material InflateValue(float speed, Color? tintColor, bool ignoreWhiteMode)
            {
                // Each variant is a copy of the base belt material, so changing its properties
                // does not affect the base.
                var material = new Material(R.Materials.ConveyorBeltMaterial);
                material.SetFloat(_conveyorSpeedPropertyId, speed);
                if (tintColor != null)
                {
                    material.SetColor(_tintColorPropertyId, tintColor.Value);

                    // Check for a z bias - to render the mesh
                    // behind the other ones.
                    if (LazyManager<TintMaterialCache>.Current.TryGetZBias(tintColor.Value, ignoreWhiteMode, out var zBias))
                    {
                        // The z bias is set only for tints that the tint cache knows; other tints
                        // keep the shader default.
                        material.SetFloat(_zBiasPropertyId, zBias);
                    }
                }

                material.ToggleKeyword(IgnoreWhiteModeOnKeyword, IgnoreWhiteModeOffKeyword, ignoreWhiteMode);

                return material;
            }

            // The factory runs only on a cache miss, so each material is built at most once.
            _cache.ValueFactory = InflateValue;
        }
    }
}
