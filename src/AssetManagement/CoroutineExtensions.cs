/*
 * Sequences two coroutines by yielding the first, then the second.
 */
using System.Collections;

namespace QuateRel.AssetManagement {
  public static class CoroutineExtensions {
    public static IEnumerator Then(this IEnumerator @this, IEnumerator routine) {
      yield return @this;
      yield return routine;
    }
  }
}
