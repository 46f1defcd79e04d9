using System.Collections.Generic;

namespace QuateRel
{
    /// <summary>
    /// Lists the items of each item group, built from the asset library on first use.
    /// </summary>
    public class ItemGroupManager : LazyManager<ItemGroupManager>
    {
        private readonly Dictionary<ItemGroup, List<Item>> _groupToItems = new Dictionary<ItemGroup, List<Item>>();
        private int _itemCount = -1;

        /// <summary>
        /// Items whose Group is the given group, in asset library order; empty for a group with no
        /// items.
        /// </summary>
        public ImmutableList<Item> GetItems(ItemGroup group)
        {
            Invalidate();
            return _groupToItems.TryGetValue(group, out var items) ? items.ToImmutableList() : new List<Item>().ToImmutableList();
        }

        /// <summary>
        /// Rebuilds the table when the number of loaded items changed, so items imported after the
        /// first call are picked up.
        /// </summary>
        private void Invalidate()
        {
            var items = Manager<AssetLibrary>.Current.GetAll<Item>();
            if (items.Count == _itemCount)
            {
                return;
            }

            _itemCount = items.Count;
            _groupToItems.Clear();
            foreach (var item in items)
            {
                if (item.Group == null)
                {
                    continue;
                }

                if (!_groupToItems.TryGetValue(item.Group, out var list))
                {
                    _groupToItems[item.Group] = list = new List<Item>();
                }

                list.Add(item);
            }
        }
    }
}
