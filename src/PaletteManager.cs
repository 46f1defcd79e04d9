/*
 * Component that holds a Texture2D and an array of mesh names, with no behaviour of its own.
 */
using UnityEngine;

namespace QuateRel
{
	public class PaletteManager : MonoBehaviour
	{
		public Texture2D Texture;
		public string[] IgnoredMeshes;
	}
}
