using System.Collections.Generic;

namespace QuateRel.Tools
{
    /// <summary>
    /// Sums the price of a tool operation. Prices given with an object are counted once per
    /// object, so a building reached twice (for example a bridge met from both of its tracks) is
    /// not charged twice; prices given alone always add.
    /// </summary>
    public class PriceCounter
    {
        private readonly HashSet<object> _counted = new HashSet<object>();

        public double Value { get; private set; }

        public void Add(double price)
        {
            Value += price;
        }

        /// <summary>
        /// Adds the price unless the object was already counted. Returns whether it was added.
        /// </summary>
        public bool Add(object target, double price)
        {
            if (!_counted.Add(target))
            {
                return false;
            }

            Value += price;
            return true;
        }

        public void Reset()
        {
            _counted.Clear();
            Value = 0;
        }
    }
}
