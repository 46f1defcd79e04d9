/*
 * Describes one lofter ingredient in asset JSON and turns it into a LofterIngredient by looking up
 * MeshUri in the current AssetLibrary.
 */
using UnityEngine;

namespace QuateRel.Lofting.AssetLoading {
  public class LofterIngredientSurrogate {
    public string MeshUri { get; set; }
    public LofterMode Mode { get; set; }
    public float Length { get; set; }

    public LofterIngredient ToLofterIngredient() {
      return new LofterIngredient {
        Mode = Mode,
        Mesh = Manager<AssetLibrary>.Current.Get<Mesh>(MeshUri),
        Length = Length
      };
    }
  }
}
