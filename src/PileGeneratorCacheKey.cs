/*
 * Bundles every input of a pile generation (footprint size, mesh, spacing, mesh rotation,
 * resolution and limit) into an immutable key. Two keys are equal only when all seven fields
 * match, so a cached result is reused only for identical inputs. GetHashCode combines the same
 * seven fields that Equals compares.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace QuateRel
{
	public readonly struct PileGeneratorCacheKey : System.IEquatable<PileGeneratorCacheKey>
	{
		public readonly int Limit;

		public readonly Mesh Mesh;

		public readonly Quaternion MeshRotation;

		public readonly Xyz Resolution;

		public readonly float SizeX;

		public readonly float SizeZ;

		public readonly Vector3 Spacing;

		public PileGeneratorCacheKey(float sizeX, float sizeZ, Mesh mesh, Vector3 spacing, Quaternion meshRotation, Xyz resolution, int limit)
		{
			SizeX = sizeX;
			SizeZ = sizeZ;
			Mesh = mesh;
			Spacing = spacing;
			MeshRotation = meshRotation;
			Resolution = resolution;
			Limit = limit;
		}

		public override bool Equals(object other)
		{
			if (other is PileGeneratorCacheKey)
			{
				PileGeneratorCacheKey otherKey = (PileGeneratorCacheKey)other;
				return Equals(otherKey);
			}
			return false;
		}

		public bool Equals(PileGeneratorCacheKey other)
		{
			// The sizes are compared with exact float equality, and the mesh is compared by
			// EqualityComparer<Mesh>.Default, so two distinct Mesh objects are treated as separate
			// keys.
			if (SizeX == other.SizeX && SizeZ == other.SizeZ && EqualityComparer<Mesh>.Default.Equals(Mesh, other.Mesh))
			{
				Vector3 spacing = Spacing;
				// Equals is used here rather than ==, because Unity's == on Vector3 and Quaternion
				// is approximate while Equals compares each component exactly.
				if (spacing.Equals(other.Spacing))
				{
					Quaternion meshRotation = MeshRotation;
					if (meshRotation.Equals(other.MeshRotation))
					{
						Xyz resolution = Resolution;
						if (resolution.Equals(other.Resolution))
						{
							return Limit == other.Limit;
						}
						return false;
					}
					return false;
				}
				return false;
			}
			return false;
		}

		public override int GetHashCode()
		{
			// HashCode.Combine takes all seven fields, matching the fields that Equals compares.
			return HashCode.Combine(SizeX, SizeZ, Mesh, Spacing, MeshRotation, Resolution, Limit);
		}
	}
}
