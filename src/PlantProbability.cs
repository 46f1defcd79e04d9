/*
 * Pairs a plant Building with a float probability.
 */
using QuateRel.Buildings;

namespace QuateRel
{
    public struct PlantProbability
    {
        public Building Plant;
        public float Probability;
    }
}
