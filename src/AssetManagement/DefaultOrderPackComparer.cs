/*
 * Orders packs by name; for equal names, a SteamPack sorts before other packs, since false sorts
 * before true.
 */
using System.Collections.Generic;

namespace QuateRel.AssetManagement {
  public class DefaultOrderPackComparer : IComparer<Pack> {
    public int Compare(Pack x, Pack y) {
      var result = Comparer<string>.Default.Compare(x.Name, y.Name);
      if (result != 0) return result;
      result = Comparer<bool>.Default.Compare(!(x is SteamPack), !(y is SteamPack));
      return result;
    }
  }
}
