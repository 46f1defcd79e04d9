/*
 * Keeps a set of budget items left out of period totals, raises Changed when that set changes, and
 * saves the set as a byte array.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using QuateRel.Serialization;

namespace QuateRel
{
    [SchemaVersion(1)]
    public class BudgetSettings : LazyManager<BudgetSettings>, IStateSerializable
    {
        public event Action Changed;

        private readonly HashSet<BudgetItem> _excluded = new HashSet<BudgetItem>();

        public double CalculateTotal(BudgetPeriod budgetPeriod)
        {
            var num = 0.0;
            for (var index = 0; index < budgetPeriod.Items.Count; index++)
            {
                var budgetItem = budgetPeriod.Items[index];
                // Excluded items are skipped, and a period with no items totals 0.
                if (!_excluded.Contains(budgetItem)) num += budgetPeriod.Get(budgetItem);
            }

            return num;
        }

        public void Exclude(BudgetItem item, bool value)
        {
            // Add and Remove return true only when the set actually changes, so repeated calls
            // with the same value raise no event.
            if (value ? _excluded.Add(item) : _excluded.Remove(item)) Changed?.Invoke();
        }

        public bool IsExcluded(BudgetItem item)
        {
            return _excluded.Contains(item);
        }

        public void Read(StateBinaryReader reader)
        {
            if (SchemaVersion<BudgetSettings>.OlderThan(1)) return;
            // Entries are added to the current set without clearing it first, each read back from
            // a single byte.
            reader.ReadArray(r => _excluded.Add((BudgetItem) r.ReadByte()));
        }

        public void Write(StateBinaryWriter writer)
        {
            // Each item is cast to one byte, the same form Read expects.
            writer.WriteArray(_excluded.ToList(), (w, x) => w.WriteByte((byte) x));
        }
    }
}
