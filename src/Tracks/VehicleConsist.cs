/*
 * Holds the ordered recipe instances that make up one vehicle and caches three views derived from
 * them: the flat unit list, the storage items ranked by total capacity, and a pair of hash codes.
 * Adding or removing units, and changes to a unit's livery or storage, only raise a dirty level.
 * The Hash, StorageItems and Units getters rebuild lazily, and each higher level also rebuilds
 * every level below it. Read and Write stream the consist in one fixed field order that must stay
 * the same in both methods. CopyFrom rebuilds one consist from another, recipe by recipe.
 */
using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using UnityEngine;
using QuateRel.Serialization;
using QuateRel.Storages;

namespace QuateRel.Tracks
{
    [SchemaVersion(2)]
    public class VehicleConsist
    {
        /// <summary>
        /// Top-level recipe instances in consist order, and the source of every derived view below;
        /// Items exposes them without a rebuild.
        /// </summary>
        private readonly List<VehicleRecipeInstance> _recipeInstances = new List<VehicleRecipeInstance>();
        /// <summary>
        /// Distinct items carried by the units, sorted by summed capacity; current only after
        /// RebuildDirty.
        /// </summary>
        private readonly List<Item> _storageItems = new List<Item>();
        /// <summary>
        /// Units flattened in consist order, with flipped recipes reversed; rebuilt by
        /// RebuildUnits.
        /// </summary>
        private readonly List<VehicleUnit> _units = new List<VehicleUnit>();
        private VehicleConsistHash _hash;
        /// <summary>
        /// Starts at the highest level so that the first read of Hash, StorageItems or Units builds
        /// every cache from scratch.
        /// </summary>
        private DirtyState _dirty = DirtyState.Units;

        public VehicleConsist(Vehicle vehicle)
        {
            this.Vehicle = vehicle;
            this.VehicleType = vehicle.Type;
        }

        /// <summary>
        /// Copies the vehicle type and recipe contents, but Vehicle stays null, so the copy's units
        /// get a null Vehicle when its unit list is rebuilt.
        /// </summary>
        public VehicleConsist(VehicleConsist original, VehicleUnit.CloneOptions cloneOptions)
        {
            this.VehicleType = original.VehicleType;
            this.CopyFrom(original, cloneOptions);
        }

        /// <summary>
        /// Fills the type and recipes from the stream through Read; Vehicle stays null here too.
        /// </summary>
        public VehicleConsist(StateBinaryReader reader)
        {
            this.Read(reader);
        }

        public event Action<VehicleUnit> UnitAdded;
        public event Action<VehicleUnit> UnitRemoved;

        public VehicleConsistHash Hash
        {
            get
            {
                this.RebuildDirty();
                return _hash;
            }
        }

        /// <summary>
        /// Unlike the other getters this does not call RebuildDirty, because recipe instances are
        /// stored directly rather than derived.
        /// </summary>
        public ImmutableList<VehicleRecipeInstance> Items
        {
            get { return new ImmutableList<VehicleRecipeInstance>(_recipeInstances); }
        }

        public ImmutableList<Item> StorageItems
        {
            get
            {
                this.RebuildDirty();
                return new ImmutableList<Item>(_storageItems);
            }
        }

        public ImmutableList<VehicleUnit> Units
        {
            get
            {
                this.RebuildDirty();
                return new ImmutableList<VehicleUnit>(_units);
            }
        }

        [CanBeNull]
        public Vehicle Vehicle { get; }

        public VehicleType VehicleType { get; private set; }

        /// <summary>
        /// With an index the instance is inserted there and later entries shift back; otherwise it
        /// is appended. Nothing is marked dirty here: the unit caches refresh only once units are
        /// reported through OnUnitAdded or MarkUnitsDirty.
        /// </summary>
        public VehicleRecipeInstance Add(VehicleRecipe originalRecipe, string liveryName, int? index = null)
        {
            VehicleRecipeInstance recipeInstance = new VehicleRecipeInstance(this, originalRecipe, liveryName);
            if (index.HasValue)
            {
                this._recipeInstances.Insert(index.Value, recipeInstance);
            }
            else
            {
                this._recipeInstances.Add(recipeInstance);
            }

            return recipeInstance;
        }

        /// <summary>
        /// Removes from the back, re-reading Items on each pass, until none remain; each Remove
        /// pops that instance's units first.
        /// </summary>
        public void Clear()
        {
            while (this.Items.Count > 0)
            {
                this.Remove(this.Items.Last());
            }
        }

        /// <summary>
        /// Refuses to overwrite a consist that already has recipes unless replace is true, in which
        /// case the existing instances are removed from the front first. Each original instance is
        /// then re-added by recipe and livery and its state copied with options, keeping the
        /// original order.
        /// </summary>
        public void CopyFrom(VehicleConsist original, VehicleUnit.CloneOptions options, bool replace = false)
        {
            if (this.Items.Count > 0)
            {
                if (replace)
                {
                    while (this._recipeInstances.Count > 0)
                    {
                        this.Remove(this._recipeInstances[0]);
                    }
                }
                else
                {
                    throw new InvalidOperationException("Trying to copy to already initialized consist. " +
                                                        "If you want to replace it, pass true to replace argument.");
                }
            }

            foreach (VehicleRecipeInstance originalRecipeInstance in original._recipeInstances)
            {
                VehicleRecipeInstance recipeInstance =
                    this.Add(originalRecipeInstance.Original, originalRecipeInstance.LiveryName);
                recipeInstance.CopyFrom(originalRecipeInstance, options);
            }
        }

        /// <summary>
        /// Sums each recipe instance's price, passing actual through unchanged; an empty consist
        /// gives 0.
        /// </summary>
        public double GetPrice(bool actual)
        {
            double price = 0;
            for (var i = 0; i < this.Items.Count; i++)
            {
                price += this.Items[i].GetPrice(actual);
            }

            return price;
        }

        public int IndexOf(VehicleRecipeInstance recipeInstance)
        {
            return this._recipeInstances.IndexOf(recipeInstance);
        }

        /// <summary>
        /// Reads fields in the order Write emits them. The schema version gates older layouts:
        /// below 1 there is no type byte and VehicleType keeps its current value; below 2 there is
        /// no livery id and every recipe gets "default".
        /// </summary>
        public void Read(StateBinaryReader reader)
        {
            var version = SchemaVersion<VehicleConsist>.Get();
            if (version >= 1)
            {
                this.VehicleType = (VehicleType)reader.ReadByte();
            }

            int recipeCount = reader.ReadInt();
            for (var recipeInstanceIndex = 0; recipeInstanceIndex < recipeCount; recipeInstanceIndex++)
            {
                VehicleRecipe recipe = VehicleRecipeManager.Current.Get(reader.ReadInt());
                string liveryName = "default";
                if (version >= 2)
                {
                    int liveryId = reader.ReadInt();
                    // Id 0 stands for the default livery, and an id the livery manager cannot
                    // resolve for this recipe also falls back to "default".
                    if (liveryId != 0 &&
                        VehicleRecipeLiveryManager.Current.TryGetSelectableLiveryName(recipe, liveryId, out string name))
                    {
                        liveryName = name;
                    }
                }

                VehicleRecipeInstance recipeInstance = this.Add(recipe, liveryName);
                recipeInstance.Flipped = reader.ReadBool();

                // The section count comes from the recipe definition, not the stream, so it must
                // equal the number of section instances Write walked when the data was saved.
                for (int sectionIndex = 0; sectionIndex < recipe.Sections.Length; sectionIndex++)
                {
                    VehicleRecipeSectionInstance sectionInstance = recipeInstance.Add(recipe.Sections[sectionIndex]);
                    int unitInstanceCount = reader.ReadInt();
                    for (var unitInstanceIndex = 0; unitInstanceIndex < unitInstanceCount; unitInstanceIndex++)
                    {
                        // Each unit is spawned by asset id, placed from the stored position and
                        // Euler angles, attached to its section, and only then reads its own
                        // state.
                        VehicleUnit unit = VehicleUnitManager.Current.Spawn(reader.ReadInt());
                        unit.transform.position = reader.ReadVector3();
                        unit.transform.rotation = Quaternion.Euler(reader.ReadVector3());
                        sectionInstance.AddUnitInstance(unit);
                        unit.Read(reader);
                    }
                }
            }
        }

        /// <summary>
        /// Pops every unit off each section until it is empty, and only then drops the instance
        /// from the list.
        /// </summary>
        public void Remove(VehicleRecipeInstance recipeInstance)
        {
            ImmutableList<VehicleRecipeSectionInstance> sections = recipeInstance.Sections;
            for (var i = 0; i < sections.Count; i++)
            {
                VehicleRecipeSectionInstance sectionInstance = recipeInstance.Sections[i];
                while (sectionInstance.Units.Count > 0)
                {
                    sectionInstance.Pop();
                }
            }

            this._recipeInstances.Remove(recipeInstance);
        }

        /// <summary>
        /// Always writes the newest layout: the type byte and a livery id per recipe are emitted
        /// unconditionally, matching version 2 in Read.
        /// </summary>
        public void Write(StateBinaryWriter writer)
        {
            writer.WriteByte((byte)this.VehicleType);

            writer.WriteInt(this.Items.Count);
            for (var recipeIndex = 0; recipeIndex < this.Items.Count; recipeIndex++)
            {
                VehicleRecipeInstance recipeInstance = this.Items[recipeIndex];
                writer.WriteInt(recipeInstance.Original.AssetId);
                // "default" is stored as 0, which Read maps back to "default"; any other name is
                // stored as its selectable livery id.
                writer.WriteInt(recipeInstance.LiveryName != "default"
                    ? VehicleRecipeLiveryManager.Current
                        .GetSelectableLiveryId(recipeInstance.Original, recipeInstance.LiveryName)
                    : 0);
                writer.WriteBool(recipeInstance.Flipped);

                ImmutableList<VehicleRecipeSectionInstance> sections = recipeInstance.Sections;
                for (var sectionIndex = 0; sectionIndex < sections.Count; sectionIndex++)
                {
                    VehicleRecipeSectionInstance sectionInstance = recipeInstance.Sections[sectionIndex];
                    ImmutableList<VehicleUnit> units = sectionInstance.Units;
                    // For each section: the unit count, then per unit its asset id, position,
                    // rotation as Euler angles, and the unit's own data.
                    writer.WriteInt(units.Count);
                    for (var unitIndex = 0; unitIndex < units.Count; unitIndex++)
                    {
                        VehicleUnit unit = units[unitIndex];
                        writer.WriteInt(unit.SharedData.AssetId);
                        writer.WriteVector3(unit.transform.position);
                        writer.WriteVector3(unit.transform.rotation.eulerAngles);
                        unit.Write(writer);
                    }
                }
            }
        }

        /// <summary>
        /// Forces units, storage items and hash to be rebuilt on the next read.
        /// </summary>
        internal void MarkUnitsDirty()
        {
            this.MarkDirty(DirtyState.Units);
        }

        /// <summary>
        /// Hooks the unit's livery and storage events so that later changes mark the matching dirty
        /// level, then marks the unit list dirty and raises UnitAdded.
        /// </summary>
        internal void OnUnitAdded(VehicleUnit unit)
        {
            unit.LiveryNameChanged += this.OnLiveryNameChanged;
            unit.StorageChanged += this.OnUnitStorageChanged;
            this.MarkDirty(DirtyState.Units);
            this.UnitAdded?.Invoke(unit);
        }

        /// <summary>
        /// Unhooks exactly the handlers OnUnitAdded attached; otherwise a removed unit would go on
        /// marking this consist dirty.
        /// </summary>
        internal void OnUnitRemoved(VehicleUnit unit)
        {
            unit.LiveryNameChanged -= this.OnLiveryNameChanged;
            unit.StorageChanged -= this.OnUnitStorageChanged;
            this.MarkDirty(DirtyState.Units);
            this.UnitRemoved?.Invoke(unit);
        }

        internal void SetVehicleType(VehicleType vehicleType)
        {
            this.VehicleType = vehicleType;
        }

        /// <summary>
        /// Only raises the level and never lowers it, so a pending Units rebuild is not cut down to
        /// HashOnly by a later livery change; only RebuildDirty resets it.
        /// </summary>
        private void MarkDirty(DirtyState state)
        {
            if (state > this._dirty)
            {
                this._dirty = state;
            }
        }

        /// <summary>
        /// A livery change affects only the hash, which includes unit livery names, not the unit
        /// list or storage items.
        /// </summary>
        private void OnLiveryNameChanged(object sender, string oldValue, string newValue)
        {
            this.MarkDirty(DirtyState.HashOnly);
            if (this.Vehicle != null)
            {
                VehicleManager.Current.RaiseLiveryNameChangedEvent(this.Vehicle);
            }
        }

        /// <summary>
        /// A storage change needs storage items and the storage hash rebuilt, but not the unit
        /// list.
        /// </summary>
        private void OnUnitStorageChanged(object sender, Storage oldValue, Storage newValue)
        {
            this.MarkDirty(DirtyState.StorageItems);
            if (this.Vehicle != null)
            {
                VehicleManager.Current.RaiseStorageChangedEvent(this.Vehicle);
            }
        }

        /// <summary>
        /// Each level includes those below it: Units also rebuilds storage and hash, and
        /// StorageItems also rebuilds the hash. Units go first because the storage list and the
        /// storage hash both read _units.
        /// </summary>
        private void RebuildDirty()
        {
            if (this._dirty >= DirtyState.Units)
            {
                this.RebuildUnits();
            }

            if (this._dirty >= DirtyState.StorageItems)
            {
                this.RebuildStorageItems();
            }

            if (this._dirty >= DirtyState.HashOnly)
            {
                this.RebuildHash();
            }

            this._dirty = DirtyState.None;
        }

        /// <summary>
        /// Builds two independent codes. The consist code covers each recipe's asset id and flipped
        /// flag, each section's unit count and every unit's livery name, in recipe order. The
        /// storage code covers each unit's storage asset id in _units order, with null for units
        /// without storage, so it needs a current unit list.
        /// </summary>
        private void RebuildHash()
        {
            var consistHashCode = new HashCode();
            ImmutableList<VehicleRecipeInstance> recipeInstances = this.Items;
            for (var recipeIndex = 0; recipeIndex < recipeInstances.Count; recipeIndex++)
            {
                VehicleRecipeInstance recipeInstance = recipeInstances[recipeIndex];
                consistHashCode.Add(recipeInstance.Original.AssetId);
                consistHashCode.Add(recipeInstance.Flipped);
                ImmutableList<VehicleRecipeSectionInstance> sections = recipeInstance.Sections;
                for (var sectionIndex = 0; sectionIndex < sections.Count; sectionIndex++)
                {
                    VehicleRecipeSectionInstance sectionInstance = sections[sectionIndex];
                    ImmutableList<VehicleUnit> unitInstances = sectionInstance.Units;
                    // Adding the count tells apart units split differently across sections:
                    // [a][b,c] feeds 1 then 2, while [a,b][c] feeds 2 then 1.
                    consistHashCode.Add(unitInstances.Count);
                    for (var unitInstanceIndex = 0; unitInstanceIndex < unitInstances.Count; unitInstanceIndex++)
                    {
                        VehicleUnit unit = unitInstances[unitInstanceIndex];
                        consistHashCode.Add(unit.LiveryName);
                    }
                }
            }

            var storageHashCode = new HashCode();
            foreach (VehicleUnit unit in this._units)
            {
                storageHashCode.Add(unit.Storage?.AssetId);
            }

            _hash = new VehicleConsistHash(consistHashCode.ToHashCode(), storageHashCode.ToHashCode());
        }

        /// <summary>
        /// Sums capacity per distinct item across all units, then orders by total capacity
        /// descending, with ties broken by OrderedItemsComparer. Example: units carrying coal 10,
        /// wood 20 and coal 15 give coal 25 and wood 20, so the list is [coal, wood].
        /// </summary>
        private void RebuildStorageItems()
        {
            this._storageItems.Clear();
            using (var list = PooledList<(Item item, int capacity)>.Take())
            using (var refs = PooledDictionary<Item, int>.Take())
            {
                foreach (VehicleUnit unit in this._units)
                {
                    Storage storage = unit.Storage;
                    Item item = storage?.Item;
                    if (item != null)
                    {
                        // refs maps each item to its slot in list, so a repeated item adds to its
                        // existing entry instead of creating a second one.
                        if (!refs.TryGetValue(item, out int index))
                        {
                            index = list.Count;
                            refs[item] = index;
                            list.Add((item, 0));
                        }

                        // The tuple is a value copy, so the updated copy has to be written back
                        // into the list.
                        var temp = list[index];
                        temp.capacity += storage.Capacity;
                        list[index] = temp;
                    }
                }

                list.Sort((x, y) =>
                {
                    int result = y.capacity.CompareTo(x.capacity);
                    return result != 0
                        ? result
                        : RecipeManager.OrderedItemsComparer.Default.Compare(x.item, y.item);
                });
                foreach ((Item item, _) in list)
                {
                    this._storageItems.Add(item);
                }
            }
        }

        /// <summary>
        /// Walks a flipped recipe's sections and units back to front. Example: sections [u0,u1][u2]
        /// flipped give u2, u1, u0. Each unit gets this consist's Vehicle and an Index equal to its
        /// position in the list.
        /// </summary>
        private void RebuildUnits()
        {
            _units.Clear();
            ImmutableList<VehicleRecipeInstance> recipeInstances = this.Items;
            for (var recipeIndex = 0; recipeIndex < recipeInstances.Count; recipeIndex++)
            {
                VehicleRecipeInstance recipeInstance = recipeInstances[recipeIndex];
                bool isFlipped = recipeInstance.Flipped;
                var direction = isFlipped ? -1 : 1;
                ImmutableList<VehicleRecipeSectionInstance> sections = recipeInstance.Sections;
                for (var sectionIndex = isFlipped ? sections.Count - 1 : 0;
                    sectionIndex != (isFlipped ? -1 : sections.Count);
                    sectionIndex += direction)
                {
                    VehicleRecipeSectionInstance sectionInstance = sections[sectionIndex];

                    ImmutableList<VehicleUnit> unitInstances = sectionInstance.Units;
                    for (var unitInstanceIndex = isFlipped ? unitInstances.Count - 1 : 0;
                        unitInstanceIndex != (isFlipped ? -1 : unitInstances.Count);
                        unitInstanceIndex += direction)
                    {
                        VehicleUnit unit = unitInstances[unitInstanceIndex];
                        unit.Vehicle = this.Vehicle;
                        unit.Index = this._units.Count;
                        _units.Add(unit);
                    }
                }
            }
        }

        /// <summary>
        /// Member order matters: MarkDirty and RebuildDirty compare by value, and each later member
        /// implies rebuilding everything the earlier ones cover.
        /// </summary>
        private enum DirtyState
        {
            None,
            HashOnly,
            StorageItems,
            Units
        }
    }
}
