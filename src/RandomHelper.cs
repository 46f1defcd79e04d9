/*
 * Weighted random choice: the weights are summed, a unit random number is scaled to that sum, and
 * the entry whose cumulative interval [left, right) holds it is returned. An empty list gives
 * default. One overload uses a QuickRandom, the other UnityEngine.Random.value.
 */
using System.Collections.Generic;
using UnityEngine;

namespace QuateRel
{
  public static class RandomHelper
  {
    public static T FromProbability<T>(this QuickRandom random, IList<ValueProbability<T>> probabilities)
    {
      if (probabilities.Count == 0)
      {
        return default(T);
      }
      var sum = 0f;
      for (var i = 0; i < probabilities.Count; ++i)
      {
        sum += probabilities[i].Probability;
      }
      // With weights 1 and 3 the sum is 4, so x = 2.5 misses [0,1) and falls in [1,4), giving the
      // second value; a zero weight has an empty interval and never matches.
      var x = random.UnitFloat() * sum;
      var left = 0f;
      for (var i = 0; i < probabilities.Count; ++i)
      {
        var item = probabilities[i];
        var right = left + item.Probability;
        if(x>=left && x < right)
        {
          return item.Value;
        }
        left = right;
      }
      // Covers an x at or past the sum, such as when the unit value is exactly 1.
      return probabilities[probabilities.Count - 1].Value;
    }

    public static T FromProbability<T>(IList<ValueProbabilityBase<T>> probabilities)
    {
      if (probabilities.Count == 0)
      {
        return default(T);
      }
      var sum = 0f;
      for (var i = 0; i < probabilities.Count; ++i)
      {
        sum += probabilities[i].Probability;
      }
      var x = Random.value * sum;
      var left = 0f;
      for (var i = 0; i < probabilities.Count; ++i)
      {
        var item = probabilities[i];
        var right = left + item.Probability;
        if (x >= left && x < right)
        {
          return item.Value;
        }
        left = right;
      }
      return probabilities[probabilities.Count - 1].Value;
    }
  }
}
