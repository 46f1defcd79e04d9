/*
 * Weighted entries for RandomHelper.FromProbability: a serializable struct that pairs a value with
 * a weight, and an abstract class whose weight defaults to 1 and is shown as a 0–1 slider.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

namespace QuateRel
{
  [Serializable]
  public struct ValueProbability<T>
  {
    public T Value;
    public float Probability;

    public ValueProbability(T value, float probability)
    {
      Value = value;
      Probability = probability;
    }

    public override string ToString()
    {
      return $"{Probability} {Value}";
    }
  }

  [Serializable]
  public abstract class ValueProbabilityBase<T>
  {
    public T Value;

    [Range(0, 1)]
    public float Probability = 1;
  }
}
