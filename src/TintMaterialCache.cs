/*
 * Hands out copies of a material for each combination of source material, tint color and
 * white-mode flag. A lazy dictionary factory creates each combination once, and all copies are
 * destroyed on deinitialize. Registered tint colors also write a per-color _ZBias value into their
 * copies.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace QuateRel
{
    public class TintMaterialCache : LazyManager<TintMaterialCache>
    {
        private static readonly int _tintColorPropertyId = Shader.PropertyToID("_TintColor");
        private static readonly int _zBiasPropertyId = Shader.PropertyToID("_ZBias");

        private const string IgnoreWhiteModeOffKeyword = "IGNORE_WHITE_MODE_OFF";
        private const string IgnoreWhiteModeOnKeyword = "IGNORE_WHITE_MODE_ON";
        
        /// <summary>
        /// Bias unit. The defaults use one, two or three steps, and ignoring white mode adds half a
        /// step more.
        /// </summary>
        private const float ZBiasStep = -0.03f;

        private readonly Dictionary<Color, float> _colorToZBias = new Dictionary<Color, float>();
        
        private readonly LazyDictionary3<Material, Color?, bool, Material> _materialCache = 
            new LazyDictionary3<Material, Color?, bool, Material>();

        /// <summary>
        /// Requires a color or ignoreWhiteMode set to true; TintHelper uses the plain template in
        /// the other case.
        /// </summary>
        public Material Get(Material material, Color? color, bool ignoreWhiteMode = false)
        {
            if (color == null && !ignoreWhiteMode)
            {
                throw new ArgumentException();
            }
            
            return _materialCache[material, color, ignoreWhiteMode];
        }

        /// <summary>
        /// Overwrites any earlier bias for the same color. Only materials created after the call
        /// pick up the new value, because the factory reads it only when it creates a copy.
        /// </summary>
        public void RegisterZBias(Color color, float zBias)
        {
            _colorToZBias[color] = zBias;
        }

        internal bool TryGetZBias(Color value, bool ignoreWhiteMode, out float zBias)
        {
            if (_colorToZBias.TryGetValue(value, out zBias))
            {
                // With ignoreWhiteMode, a bias of -0.06 becomes -0.075.
                zBias += ignoreWhiteMode ? ZBiasStep * 0.5f : 0;
                return true;
            }

            zBias = 0;
            return false;
        }
        
        protected override void OnDeinitialize()
        {
            foreach (var material in _materialCache.Values)
            {
                UnityEngine.Object.Destroy(material);
            }
        }

        protected override void OnInitialize()
        {
            // Each copy gets the tint color and, for registered colors, that color's bias; the
            // white-mode keyword pair is then set from the flag.
            _materialCache.ValueFactory = (material, color, ignoreWhiteMode) =>
            {
                var obj = new Material(material);

                if (color != null)
                {
                    obj.SetColor(_tintColorPropertyId, color.Value);

                    if (TryGetZBias(color.Value, ignoreWhiteMode, out var zBias))
                    {
                        obj.SetFloat(_zBiasPropertyId, zBias);
                    }
                }

                obj.ToggleKeyword(IgnoreWhiteModeOnKeyword, IgnoreWhiteModeOffKeyword, ignoreWhiteMode);

                return obj;
            };
            
            RegisterDefaultZBias();
        }

        protected override void OnUpdate()
        {
            // Publishes how many distinct materials have been created so far.
            Counters.TintMaterialCacheCount = _materialCache.Count;
        }
        
        private void RegisterDefaultZBias()
        {
            RegisterZBias(GameColors.BuildAllowedTintColor, ZBiasStep);
            RegisterZBias(GameColors.WhiteModeBuildAllowedColor, ZBiasStep);
            RegisterZBias(GameColors.AlreadyBuildTintColor, 2 * ZBiasStep);
            RegisterZBias(GameColors.BuildBlockedTintColor, 3 * ZBiasStep);
            RegisterZBias(GameColors.WhiteModeBuildBlockedColor, 3 * ZBiasStep);
            RegisterZBias(GameColors.RemoveTintColor, 3 * ZBiasStep);
        }
    }
}
