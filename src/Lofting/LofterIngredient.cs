/*
 * One Loft input: the mesh to repeat, its placement mode, and the length each repeat covers.
 */
using UnityEngine;

namespace QuateRel.Lofting {
  public class LofterIngredient {
    public Mesh Mesh { get; set; }
    public LofterMode Mode { get; set; }
    public float Length { get; set; }
  }
}
