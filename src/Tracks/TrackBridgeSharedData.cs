/*
 * Shared bridge settings with price multipliers and a pier mesh builder. To reach a requested
 * height, the builder stacks an optional bottom piece, a number of repeated middle pieces and an
 * optional top piece. GetPierMesh picks the middle count and the scales, and Add places each piece
 * above the one before by keeping a running offset.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using QuateRel.Buildings;
using QuateRel.Lofting;
using QuateRel.Researches;
using QuateRel.Serialization;
namespace QuateRel.Tracks {
  public abstract class TrackBridgeSharedData : BuildingSharedData {
    public int DefaultHeight { get; set; }
    public LofterIngredient[] LofterIngredients { get; set; } 
    public int MaxHeight { get; set; }
    public int MinHeight { get; set; }
    public Mesh PierMesh { get; set; }
    public Mesh PierBottomMesh { get; set; }
    public Mesh PierTopMesh { get; set; }
    public float PierOffset { get; set; }
    public Research Research { get; set; }
    public int SpanLength { get; set; }

    protected double GetBodyPriceMultiplier(float length) => length;

    /// <summary>
    /// Height must be positive, and with no PierMesh the result is an empty mesh. For height 4.6,
    /// bottom and top pieces of 0.5 each and a middle of 1, the centre is 3.6, which rounds to 4
    /// pieces scaled 0.9 each. When the caps alone reach the height, no middle piece is used and
    /// both caps shrink by height over their total; height 0.5 halves two 0.5 caps.
    /// </summary>
    protected Mesh GetPierMesh(float height) {
      if (height <= 0) {
        throw new ArgumentOutOfRangeException(nameof(height), "Height must be positive.");
      }
      if (PierMesh == null) {
        return new Mesh();
      }
      var originalHeight = 0f;
      if (PierBottomMesh != null) {
        originalHeight += PierBottomMesh.bounds.size.y;
      }
      if (PierTopMesh != null) {
        originalHeight += PierTopMesh.bounds.size.y;
      }
      var partHeightMultiplier1 = 1f;
      var partHeightMultiplier2 = 1f;
      var partCount = 0;
      var heightForPierCenter = height - originalHeight;
      if (heightForPierCenter > 0) {
        // At least one middle piece is used whenever any height is left over.
        partCount = Mathf.Max(Mathf.RoundToInt(heightForPierCenter / PierMesh.bounds.size.y), 1);
        // Target height per piece divided by the middle mesh height, passed to Add as the Y scale.
        partHeightMultiplier2 = heightForPierCenter / partCount / PierMesh.bounds.size.y;
      } else {
        partHeightMultiplier1 = height / originalHeight;
      }
      var combineInstances = new List<CombineInstance>();
      var offset = 0f;
      if (PierBottomMesh != null) {
        Add(combineInstances, PierBottomMesh, partHeightMultiplier1, ref offset);
      }
      for (var i = 0; i < partCount; i++) {
        Add(combineInstances, PierMesh, partHeightMultiplier2, ref offset);
      }
      if (PierTopMesh != null) {
        Add(combineInstances, PierTopMesh, partHeightMultiplier1, ref offset);
      }
      var result = new Mesh();
      result.CombineMeshes(combineInstances.ToArray());
      return result;
    }

    /// <summary>
    /// The pier price doubles per height unit, so height 3 gives 6.
    /// </summary>
    protected double GetPierPriceMultiplier(int height) => height * 2;

    protected double GetSpanPriceMultiplier(float length) => length;

    /// <summary>
    /// Shifts the mesh so its scaled lowest point sits at offset, then raises offset by the scaled
    /// height for the next piece.
    /// </summary>
    private void Add(List<CombineInstance> combineInstances, Mesh mesh, float scale, ref float offset) {
      combineInstances.Add(new CombineInstance {
        mesh = mesh,
        transform = Matrix4x4.TRS(
          new Vector3(0, offset - mesh.bounds.min.y * scale, 0),
          Quaternion.identity,
          new Vector3(1, scale, 1))
      });
      offset += mesh.bounds.size.y * scale;
    }
  }
}
