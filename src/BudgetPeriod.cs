/*
 * Accumulates money amounts per budget item for one period and persists them as pairs of item and
 * value. A missing item counts as zero.
 */
using JetBrains.Annotations;
using QuateRel.Serialization;

namespace QuateRel
{
    [SchemaVersion(1)]
    public class BudgetPeriod
    {
        [NotNull]
        public ImmutableList<BudgetItem> Items => _items.GetKeys();

        public void Add(BudgetItem item, double value)
        {
            // A missing item leaves oldValue at 0, so the first Add just stores the value.
            _items.TryGetValue(item, out var oldValue);
            _items[item] = oldValue + value;
        }

        public double Get(BudgetItem item)
        {
            _items.TryGetValue(item, out var value);
            return value;
        }

        public void Reset()
        {
            _items.Clear();
        }

        internal void Read([NotNull] StateBinaryReader reader)
        {
            // Data from before version 1 carries one extra double, which is read and discarded.
            if (SchemaVersion<BudgetPeriod>.OlderThan(1))
            {
                // Removed
                reader.ReadDouble();
            }
            
            var count = reader.ReadInt();
            for (var i = 0; i < count; i++)
            {
                // The indexer overwrites values, so reading into a non-empty period replaces
                // matching items and keeps the rest.
                _items[(BudgetItem)reader.ReadInt()] = reader.ReadDouble();
            }
        }
        
        internal void Write([NotNull] StateBinaryWriter writer)
        {
            writer.WriteInt(_items.Count);
            foreach (var kvp in _items.ToList())
            {
                writer.WriteInt((int)kvp.Key);
                writer.WriteDouble(kvp.Value);
            }
        }
        
        private readonly ListDictionary<BudgetItem, double> _items = new ListDictionary<BudgetItem, double>();
    }
}
