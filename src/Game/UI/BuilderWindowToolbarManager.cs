/*
 * Keeps one BuilderWindowToolbarState per window type, keyed by the type's full name and created
 * with defaults on first request, and saves and loads them as part of game state. The saved layout
 * is a count followed by each state's name, order, sorting type and view type. Selected packs are
 * not written, so the pack filter starts empty after a load.
 */
using System;
using System.Collections.Generic;
using QuateRel.AssetManagement;
using QuateRel.Serialization;

namespace QuateRel.Game.UI
{
    [SchemaVersion(1)]
    public class BuilderWindowToolbarManager : LazyManager<BuilderWindowToolbarManager>, IStateSerializable
    {
        private readonly Dictionary<string, BuilderWindowToolbarState> _states =
            new Dictionary<string, BuilderWindowToolbarState>();

        public BuilderWindowToolbarState Get(Type filterOwner)
        {
            // FullName is both the lookup key and the state's Name, so Read can re-key loaded
            // states by Name.
            if (!_states.TryGetValue(filterOwner.FullName, out var builderWindowToolbarState))
            {
                builderWindowToolbarState = new BuilderWindowToolbarState(filterOwner.FullName);
                _states.Add(builderWindowToolbarState.Name, builderWindowToolbarState);
            }

            return builderWindowToolbarState;
        }

        void IStateSerializable.Read(StateBinaryReader reader)
        {
            // Reading is skipped only when this manager's saved schema is below 1 and the version
            // recorded under the other name is also below 1. In that case no states are restored,
            // and Get creates defaults on demand.
            if (SchemaVersion<BuilderWindowToolbarManager>.OlderThan(1) &&
                SaveSerializer.Current.SchemaVersions.Get("QuateRel.AssetFilterToolbarManager") < 1)
            {
                return;
            }

            var num = reader.ReadInt();
            for (var i = 0; i < num; i++)
            {
                var builderWindowToolbarState = new BuilderWindowToolbarState(reader);
                // Dictionary.Add throws on a duplicate name, so Read expects no state of that name
                // to exist yet.
                _states.Add(builderWindowToolbarState.Name, builderWindowToolbarState);
            }
        }

        void IStateSerializable.Write(StateBinaryWriter writer)
        {
            // The count comes first because Read uses it as its loop bound.
            writer.WriteInt(_states.Count);
            foreach (var state in _states.Values)
            {
                state.Write(writer);
            }
        }
    }

    /// <summary>
    /// Holds one window type's toolbar settings. The pack selection lives only in memory.
    /// </summary>
    public class BuilderWindowToolbarState
    {
        public readonly string Name;
        public readonly HashSet<Pack> SelectedPacks = new HashSet<Pack>();
        public BuilderWindowSortingOrder BuilderWindowSortingOrder;
        public BuilderWindowSortingType BuilderWindowSortingType;
        public BuilderWindowViewType ViewType;

        public BuilderWindowToolbarState(string typeName)
        {
            Name = typeName;
            // A fresh state sorts by price in descending order in full view.
            BuilderWindowSortingOrder = BuilderWindowSortingOrder.Descending;
            BuilderWindowSortingType = BuilderWindowSortingType.ByPrice;
            ViewType = BuilderWindowViewType.Full;
        }

        public BuilderWindowToolbarState(StateBinaryReader reader)
        {
            // Fields are read in exactly the order Write emits them; changing one side without the
            // other corrupts every state after it.
            Name = reader.ReadString();
            BuilderWindowSortingOrder = (BuilderWindowSortingOrder)reader.ReadInt();
            BuilderWindowSortingType = (BuilderWindowSortingType)reader.ReadInt();
            ViewType = (BuilderWindowViewType)reader.ReadInt();
        }

        public void Write(StateBinaryWriter writer)
        {
            writer.WriteString(Name);
            writer.WriteInt((int)BuilderWindowSortingOrder);
            writer.WriteInt((int)BuilderWindowSortingType);
            writer.WriteInt((int)ViewType);
        }
    }
}
