/*
 * Holds an array of weighted entries and draws one value through RandomHelper.FromProbability,
 * returning the default value when the array is unset.
 */
namespace QuateRel {
    public abstract class ProbabilityCollectionBase {}

    public class ProbabilityCollection<TProbability, TValue> : ProbabilityCollectionBase
        where TProbability : ValueProbabilityBase<TValue> {
        public TProbability[] Items;

        public TValue GetRandomItem() {
            if (Items == null) {
                return default;
            }

            return RandomHelper.FromProbability(Items);
        }
    }
}
