/*
 * Keeps a flat list of items and builds per-group subsets on demand, using a filter that says
 * whether an item belongs to a group. A subset is computed the first time its group is requested
 * and is cached in a pooled list. Add marks the cache stale, and the next group request disposes
 * every cached subset before rebuilding the one asked for.
 */
using System;
using System.Collections.Generic;

namespace QuateRel
{
    public class GroupedList<TItem, TGroup>
    {
        private readonly Func<TItem, TGroup, bool> _filter;

        private bool _groupsDirty;

        private readonly List<TItem> _items = new List<TItem>();

        private readonly List<TGroup> _groups = new List<TGroup>();

        private readonly Dictionary<TGroup, PooledList<TItem>> _groupToItems = new Dictionary<TGroup, PooledList<TItem>>();

        public GroupedList(Func<TItem, TGroup, bool> filter) => _filter = filter;

        public void Add(TItem item)
        {
            _items.Add(item);
            _groupsDirty = true;
        }

        /// <summary>
        /// Reads the flat list directly and ignores the group cache.
        /// </summary>
        public ImmutableList<TItem> GetAll() => _items.ToImmutableList();

        public ImmutableList<TItem> GetAll(TGroup group)
        {
            if (_groupsDirty)
            {
                ClearGroups();
                _groupsDirty = false;
            }
            if (!_groupToItems.TryGetValue(group, out var list))
            {
                list = PooledList<TItem>.Take();
                foreach (var item in _items)
                {
                    if (_filter(item, group))
                    {
                        list.Add(item);
                    }
                }
                _groups.Add(group);
                _groupToItems.Add(group, list);
            }
            return list.ToImmutableList();
        }

        public void Clear()
        {
            _items.Clear();
            ClearGroups();
        }

        /// <summary>
        /// Returns each cached pooled list to its pool; _groups mirrors the dictionary keys so each
        /// list can be found and released.
        /// </summary>
        private void ClearGroups()
        {
            foreach (var item in _groups)
            {
                _groupToItems[item].Dispose();
            }
            _groupToItems.Clear();
            _groups.Clear();
        }
    }
}
