/*
 * Describes one recipe entry in the picker: its recipe, depot match, superseded flag, selected
 * livery and filter results, plus the unlocked storages of the recipe's units. Storages are built
 * in the constructor and again only when RebuildStorages is called. Livery data is read from the
 * livery manager once, at construction. Clicks from the view are forwarded through the Clicked
 * event.
 */
using System;
using System.Collections.Generic;
using QuateRel.Tracks;

namespace QuateRel.Game.UI.VehicleUnitPickerWindowViews
{
    public class VehicleUnitPickerWindowItem : VehicleUnitPickerWindowItemBase
    {
        private readonly List<Storage> _storages = new List<Storage>();

        public VehicleUnitPickerWindowItem(VehicleRecipe recipe, bool matchesDepot, bool isSuperseded = false)
        {
            Recipe = recipe;
            MatchesDepot = matchesDepot;
            IsSuperseded = isSuperseded;

            RebuildStorages();

            HasNonDefaultLivery = LazyManager<VehicleRecipeLiveryManager>.Current.HasNonDefaultSelectableLivery(recipe);
            LiveryName = LazyManager<VehicleRecipeLiveryManager>.Current.GetSelectedLiveryName(recipe);
        }

        public event Action Clicked;

        public Item FilterCargoItem { get; private set; }

        public bool FlippedOnly { get; internal set; }
        public bool HasNonDefaultLivery { get; private set; }
        public bool IsSuperseded { get; private set; }
        public string LiveryName { get; set; }
        /// <summary>
        /// Starts as true, so an item counts as matching until SetFilterInfo says otherwise.
        /// </summary>
        public bool MatchesCouplings { get; private set; } = true;
        public bool MatchesDepot { get; private set; }
        public VehicleRecipe Recipe { get; private set; }

        /// <summary>
        /// Each access constructs a new ImmutableList from the current storages.
        /// </summary>
        public ImmutableList<Storage> Storages => new ImmutableList<Storage>(_storages);

        public void OnClick()
        {
            Clicked?.Invoke();
        }

        public void RebuildStorages()
        {
            // Cleared first so that repeated rebuilds do not duplicate entries.
            _storages.Clear();

            // Tracks every storage already seen, so a storage shared by several units or sections
            // appears once, in first-seen order.
            var storages = new HashSet<Storage>();
            foreach (var section in Recipe.Sections)
            {
                foreach (var recipeSectionUnit in section.Units)
                {
                    var unitStorages = LazyManager<StorageManager>.Current.GetStorages(recipeSectionUnit.Unit.SharedData.AssetId);
                    for (int i = 0; i < unitStorages.Count; i++)
                    {
                        var storage = unitStorages[i];
                        // The set add runs before the unlock check, so a locked storage is still
                        // marked as seen. If two units share one unlocked storage, it is added
                        // only once.
                        if (storages.Add(storage) && storage.IsUnlocked)
                        {
                            _storages.Add(storage);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Only records filter results computed by the caller; it does not rebuild storages or
        /// raise Clicked.
        /// </summary>
        public void SetFilterInfo(bool matchesCouplings, Item filterCargoItem)
        {
            MatchesCouplings = matchesCouplings;
            FilterCargoItem = filterCargoItem;
        }
    }
}
