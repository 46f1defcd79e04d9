/*
 * Serializable holder for an array of lofter ingredients.
 */
using System;

namespace QuateRel.Lofting {
  [Serializable]
  public class LofterRecipe {
    public LofterIngredient[] Items;
  }
}
