/*
 * Holds a category's display name and its icon mesh.
 */
using UnityEngine;

namespace QuateRel.Buildings
{
	public class AssetCategory
	{
		public DisplayString DisplayName { get; set; }
		public Mesh IconMesh { get; set; }
	}
}
