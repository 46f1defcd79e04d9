/*
 * Builds and caches combined meshes that lay copies of one mesh out as a grid stacked in layers,
 * such as a pile of goods. The public Generate removes the padding from the area, looks up a cache
 * key made from every layout input, and only on a miss builds the instances. The static Generate
 * bakes the rotation into a copy of the mesh, scales the copies to fill the area, and stops once
 * limit copies have been placed.
 */
using System.Collections.Generic;
using UnityEngine;

namespace QuateRel
{
    public class StackMeshGenerator : LazyManager<StackMeshGenerator>
    {
        private readonly Dictionary<PileGeneratorCacheKey, Mesh> _cache = new Dictionary<PileGeneratorCacheKey, Mesh>();

        public Mesh Generate(Mesh mesh, float sizeX, float sizeZ, Vector3 padding, Vector3 spacing, Quaternion meshRotation, Xyz resolution, int limit)
        {
            sizeX -= padding.x * 2;
            sizeZ -= padding.z * 2;

            var key = new PileGeneratorCacheKey(sizeX, sizeZ, mesh, spacing, meshRotation, resolution, limit);
            Mesh result;
            // The cache on Current is used, so every caller shares one set of generated meshes.
            if (!Current._cache.TryGetValue(key, out result))
            {
                result = new Mesh();
                var combines = new List<CombineInstance>();
                Generate(mesh, sizeX, sizeZ, spacing, meshRotation, resolution, limit, combines);
                result.CombineMeshes(combines.ToArray());
                Current._cache.Add(key, result);
            }

            return result;
        }

        private static void Generate(Mesh mesh, float sizeX, float sizeZ, Vector3 spacing,
            Quaternion meshRotation, Xyz resolution, int limit, List<CombineInstance> result)
        {
            result.Clear();
            // The rotation is baked in first so the bounds below measure the rotated shape.
            mesh = RotateMesh(mesh, meshRotation);
            var previousMeshSize = mesh.bounds.size;

            // Gaps are capped so they can never exceed the area. With a resolution of 1 the
            // division gives infinity, Min keeps the spacing, and it is then multiplied by zero.
            spacing.x = Mathf.Min(spacing.x, (sizeX / (resolution.X - 1)));
            spacing.z = Mathf.Min(spacing.z, (sizeZ / (resolution.Z - 1)));

            // Each copy gets an equal share of the width left after the gaps. For sizeX 2, 4
            // copies, spacing 0.1 and mesh width 0.5, scale.x = (2 - 0.3) / (0.5 * 4) = 0.85.
            var scale = new Vector3
            {
                x = (sizeX - (spacing.x * (resolution.X - 1))) / (previousMeshSize.x * resolution.X),
                z = (sizeZ - (spacing.z * (resolution.Z - 1))) / (previousMeshSize.z * resolution.Z)
            };

            // Height follows the x scale, while z keeps its own.
            scale.y = scale.x;

            // Despite their names, z counts vertical layers up to resolution.Y and y counts rows
            // up to resolution.Z from back to front, so layers fill bottom first.
            for (var z = 0; z < resolution.Y; z++)
            for (var y = resolution.Z - 1; y >= 0; y--)
            for (var x = 0; x < resolution.X; x++)
            {
                // A limit of 0 places nothing, and a negative limit is never reached, so the whole
                // grid is placed.
                if (result.Count == limit)
                {
                    return;
                }

                // x and z are cell centres shifted by half the area, which centres the grid on the
                // origin. Vertical spacing.y is used without any cap.
                var position = new Vector3
                {
                    x = ((x + .5f) * previousMeshSize.x * scale.x) + (x * spacing.x) - (sizeX / 2),
                    y = (z * previousMeshSize.y * scale.y) + (z * spacing.y),
                    z = ((y + .5f) * previousMeshSize.z * scale.z) + (y * spacing.z) - (sizeZ / 2)
                };

                result.Add(new CombineInstance
                {
                    mesh = mesh,
                    transform = Matrix4x4.TRS(position, Quaternion.identity, scale)
                });
            }
        }

        private static Mesh RotateMesh(Mesh mesh, Quaternion rotation)
        {
            var result = new Mesh();

            result.CombineMeshes(new[]
            {
                new CombineInstance
                {
                    mesh = mesh,
                    transform = Matrix4x4.Rotate(rotation)
                }
            });

            return result;
        }
    }
}
