/*
 * Hands out one material per texture, built from a shared shader on first request and reused on
 * every later request with that texture. The whole map is released on deinitialization.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using QuateRel.Utils;

namespace QuateRel.UI
{
    /// <summary>
    /// Provides sharing materials with <see cref="Line"/> graphics.
    /// </summary>
    public class LineMaterialCache : LazyManager<LineMaterialCache>
    {
        private Dictionary<Texture, Material> _materials = new Dictionary<Texture, Material>();
        
        public Material Get(Texture texture)
        {
            if (texture == null)
            {
                throw new ArgumentNullException(nameof(texture));
            }

            if (!_materials.TryGetValue(texture, out Material material))
            {
                // This runs once per distinct texture; later calls with that texture return the
                // same material instance.
                material = new Material(R.Shaders.UILineShader);
                _materials.Add(texture, material);
            }

            return material;
        }

        protected override void OnDeinitialize()
        {
            // This drops every cached material reference at once.
            _materials = null;
        }
    }
}
