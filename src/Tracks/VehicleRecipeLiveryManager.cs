/*
 * Remembers which livery the player picked for each recipe, keyed by the recipe's asset id, and
 * saves these choices with the game state. The liveries offered come from the recipe's units. Only
 * daytime liveries count, and a name shared by several units appears once. Loading keeps only
 * entries whose recipe still exists and still offers the saved name. A recipe with no entry
 * reports "default".
 */
using System.Collections.Generic;
using System.Linq;
using QuateRel.AssetLoading;
using QuateRel.Serialization;

namespace QuateRel.Tracks
{
    [SchemaVersion(1)]
    public class VehicleRecipeLiveryManager : LazyManager<VehicleRecipeLiveryManager>, IStateSerializable
    {
        private readonly Dictionary<int, string> _liveries = new Dictionary<int, string>();


        public List<SelectableLiveryInfo> GetSelectableLiveries(VehicleRecipe recipe)
        {
            var liveries = GetLiveries(recipe);
            return liveries.Select(x =>
                    new SelectableLiveryInfo(
                        x.Name,
                        GetDisplayName(recipe, x)))
                .ToList();
        }


        public int GetSelectableLiveryId(VehicleRecipe recipe, string liveryName)
        {
            // First throws InvalidOperationException when no offered livery has this name.
            return GetLiveries(recipe).First(x => x.Name == liveryName).Id;
        }


        public string GetSelectedLiveryName(VehicleRecipe recipe)
        {
            return _liveries.GetValueOrDefault(recipe.AssetId, "default");
        }


        public bool HasNonDefaultSelectableLivery(VehicleRecipe recipe)
        {
            return GetLiveries(recipe).Any(x => !x.IsDefault);
        }


        void IStateSerializable.Read(StateBinaryReader reader)
        {
            // Saves from before schema 1 hold no livery data, so nothing is read.
            if (SchemaVersion<VehicleRecipeLiveryManager>.OlderThan(1))
            {
                return;
            }

            var count = reader.ReadInt();
            for (var i = 0; i < count; i++)
            {
                var id = reader.ReadInt();
                var name = reader.ReadString();
                // Entries are dropped when the recipe no longer exists or no longer offers the
                // name; Add throws if the same id appears twice in the stream.
                if (LazyManager<VehicleRecipeManager>.Current.TryGet(id, out var vehicle)
                    && GetLiveries(vehicle).Any(x => x.Name == name))
                {
                    _liveries.Add(id, name);
                }
            }
        }


        public void SetSelectedLiveryName(VehicleRecipe recipe, string livery)
        {
            // The name is not checked against the offered liveries here; Read filters them when
            // loading.
            _liveries[recipe.AssetId] = livery;
        }

        public bool TryGetSelectableLiveryName(VehicleRecipe recipe, int id, out string liveryName)
        {
            var livery = GetLiveries(recipe).FirstOrDefault(x => x.Id == id);
            liveryName = livery?.Name;
            return livery != null;
        }


        void IStateSerializable.Write(StateBinaryWriter writer)
        {
            // Writes the count, then id and name pairs, in the order Read expects.
            writer.WriteInt(_liveries.Count);
            foreach (var pair in _liveries)
            {
                writer.WriteInt(pair.Key);
                writer.WriteString(pair.Value);
            }
        }


        private static IEnumerable<VehicleUnitLivery> GetLiveries(VehicleRecipe recipe)
        {
            // Keeps daytime liveries only and groups them by name, keeping the first in section
            // and unit order, so two units that both have livery "red" give one entry.
            return recipe.Sections.SelectMany(x => x.Units)
                .SelectMany(x => x.Unit.SharedData.Liveries.ToList())
                .Where(x => x.TimeOfDay == TimeOfDay.Day)
                .GroupBy(x => x.Name)
                .Select(x => x.First());
        }

        internal static DisplayString GetDisplayName(VehicleRecipe recipe, VehicleUnitLivery livery)
        {
            // The default livery gets the shared default label; other liveries are looked up by
            // name through the recipe's asset info.
            return livery.IsDefault
                ? S.VehicleLiveryDefaultDisplayName
                : AssetHandlerHelper.GetDisplayNameOrKey(Manager<AssetLibrary>.Current.GetAssetInfo(recipe.AssetId), livery.Name);
        }

        public readonly struct SelectableLiveryInfo
        {
            public SelectableLiveryInfo(string name, DisplayString displayName)
            {
                Name = name;
                DisplayName = displayName;
            }


            public DisplayString DisplayName { get; }


            public string Name { get; }
        }
    }
}
