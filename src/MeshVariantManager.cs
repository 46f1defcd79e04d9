/*
 * Maps keys of the form "uri#variant" to meshes in a lazily created manager. The uri part is
 * lowercased and the variant keeps its case, and a lookup with no '#' uses the variant "default".
 * Registering the same key twice throws from Dictionary.Add.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

namespace QuateRel
{
    public class MeshVariantManager : LazyManager<MeshVariantManager>
    {
        public const string DefaultVariant = "default";
        private readonly Dictionary<string, Mesh> _variants = new();

        public Mesh Get(string meshVariantUri)
        {
            if (TryGet(meshVariantUri, out var mesh))
            {
                return mesh;
            }

            // Unlike TryGet, a missing key throws here.
            throw new ArgumentException($"Can't find mesh variant: '{meshVariantUri}'.");
        }

        public void Register(string meshUri, string variant, Mesh mesh)
        {
            if (meshUri == null)
            {
                throw new ArgumentNullException(nameof(meshUri));
            }

            if (variant == null)
            {
                throw new ArgumentNullException(nameof(variant));
            }

            _variants.Add(meshUri.ToLower() + "#" + variant, mesh);
        }

        public bool TryGet(string meshVariantUri, out Mesh mesh)
        {
            if (meshVariantUri == null)
            {
                throw new ArgumentNullException(nameof(meshVariantUri));
            }

            return _variants.TryGetValue(GetKey(meshVariantUri), out mesh);
        }

        /// <summary>
        /// Examples: "Models/Car.obj#Red" gives "models/car.obj#Red", and "Models/Car.obj" gives
        /// "models/car.obj#default". In "a#b#c" everything after the second '#' is dropped, giving
        /// "a#b".
        /// </summary>
        private static string GetKey(string meshVariantUri)
        {
            var segments = meshVariantUri.Split("#");
            var variant = segments.Length > 1 ? segments[1] : DefaultVariant;

            return segments[0].ToLower() + "#" + variant;
        }
    }
}
