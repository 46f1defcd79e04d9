/*
 * Builds GridPickerEx popups for colours, items and storages. The item pickers share a private
 * PickItem. It lists unlocked, non-liquid items in recipe order, applies the caller's filter, and
 * sizes the grid to between 2 and 5 columns. The public variants differ in their filter and in
 * when the "none" header is shown and selected.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using QuateRel.Storages;
using QuateRel.Tracks;

namespace QuateRel.Game.UI
{
    public static class GridPickerHelper
    {
        /// <summary>
        /// The wrapper lets callers tell "no selection given" (a null SelectedItem?) apart from
        /// "the selection is no item" (a SelectedItem whose Item is null), and only the second case
        /// highlights the header.
        /// </summary>
        public struct SelectedItem
        {
            public SelectedItem(Item item)
            {
                Item = item;
            }

            public Item Item { get; }
        }

        public static GridPickerEx PickColor(IEnumerable<Color> colors, Action<Color> callback, Color? selectedColor = null)
        {
            return GridPickerEx.Pick(
                colors,
                new Vector2(16, 16),
                5,
                R.Game.UI.ColorGridPickerItem,
                callback,
                x => x == selectedColor);
        }

        public static GridPickerEx PickItem(Func<Item, bool> filter, Action<Item> callback, Item selectedItem = null)
        {
            // The "none" header, which reports null to the callback, appears only when a
            // selectedItem was given, and it is never shown as selected.
            return PickItem(
                filter,
                callback,
                item => item == selectedItem,
                selectedItem != null ? R.Game.UI.ItemGridPickerDefaultItem : null,
                () => callback(null),
                null);
        }

        public static GridPickerEx PickItemToRefitVehicleUnits(Action<Item> callback, IList<VehicleUnit> units, SelectedItem? selectedItem = null)
        {
            // Distinct is deferred, so the id sequence is enumerated again each time the filter
            // tests an item. An item passes when at least one unit's asset has a storage for it.
            var targetUnitIds = units.Select(x => x.SharedData.AssetId).Distinct();
            return PickItem(
                item => targetUnitIds.Any(x => LazyManager<StorageManager>.Current.TryGetStorage(x, item.AssetId, out _)),
                callback,
                item => selectedItem.HasValue && item == selectedItem.Value.Item,
                R.Game.UI.StorageGridPickerDefaultItem,
                () => callback(null),
                () => selectedItem.HasValue && selectedItem.Value.Item == null);
        }

        public static GridPickerEx PickStorage(IRefitableStorageProvider storageProvider, Action onPicked = null)
        {
            var storages = LazyManager<StorageManager>.Current.GetStorages(storageProvider.AssetId).ToList().Where(x => x.IsUnlocked).ToList();
            // Columns follow the storage count within 2..5: 1 storage gives 2 columns, 3 gives 3,
            // and 8 gives 5. Picking a storage fixes it with refitable false. The header clears
            // the storage and marks the provider refitable, and the header is shown as selected
            // while the provider is refitable.
            return GridPickerEx.Pick(
                storages,
                new Vector2(44, 44),
                Mathf.Clamp(storages.Count, 2, 5),
                R.Game.UI.StorageGridPickerItem,
                storage =>
                {
                    StorageHelper.Set(storageProvider, false, storage);
                    onPicked?.Invoke();
                },
                storage => !storageProvider.Refitable && storageProvider.Storage != null && storageProvider.Storage.AssetId == storage.AssetId,
                R.Game.UI.StorageGridPickerDefaultItem,
                () =>
                {
                    StorageHelper.Set(storageProvider, true, null);
                    onPicked?.Invoke();
                },
                () => storageProvider.Refitable);
        }

        private static GridPickerEx PickItem(Func<Item, bool> filter, Action<Item> callback, Func<Item, bool> selectedPredicate, GridPickerExDefaultValueItem defaultTemplate, Action defaultCallback, Func<bool> defaultSelectedPredicate)
        {
            // The item list is built as a deferred query here. The caller's filter is appended to
            // it, and it is materialized once so its count can set the column clamp.
            var items = Manager<RecipeManager>.Current.GetOrderedItems().ToList().Where(x => !x.IsLiquid && LazyManager<ItemManager>.Current.IsUnlocked(x) && x.AssetUri != "base/cargo.item");
            if (filter != null)
                items = items.Where(filter);
            var itemList = items.ToList();
            return GridPickerEx.Pick(
                itemList,
                new Vector2(44, 44),
                Mathf.Clamp(itemList.Count, 2, 5),
                R.Game.UI.ItemGridPickerItem,
                callback,
                selectedPredicate,
                defaultTemplate,
                defaultCallback,
                defaultSelectedPredicate);
        }
    }
}
