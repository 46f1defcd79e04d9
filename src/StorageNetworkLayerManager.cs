/*
 * Keeps a directed table of which storage-network layers may send to which and answers whether two
 * layer values are connected. Layer values are split into the declared enum members they contain.
 * A pair counts as connected if any member of the source links to any member of the target. The
 * default links are registered in OnInitialize, which also installs the factory that IsConnected
 * relies on.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace QuateRel
{
    public class StorageNetworkLayerManager : LazyManager<StorageNetworkLayerManager>
    {
        private readonly StorageNetworkLayer[] _flags = (StorageNetworkLayer[])Enum.GetValues(typeof(StorageNetworkLayer));
        private readonly Dictionary<StorageNetworkLayer, HashSet<StorageNetworkLayer>> _sourceToTargets = new Dictionary<StorageNetworkLayer, HashSet<StorageNetworkLayer>>();
        /// <summary>
        /// Maps a layer value to the declared members it contains, per HasFlag, computed once per
        /// value on first request.
        /// </summary>
        private readonly LazyDictionary<StorageNetworkLayer, ImmutableList<StorageNetworkLayer>> _valueToFlags = new LazyDictionary<StorageNetworkLayer, ImmutableList<StorageNetworkLayer>>();

        public void Connect(StorageNetworkLayer source, StorageNetworkLayer target)
        {
            // Links are one-way; adding the same link twice changes nothing because the targets
            // are a set.
            if (!_sourceToTargets.TryGetValue(source, out var targets))
            {
                _sourceToTargets[source] = targets = new HashSet<StorageNetworkLayer>();
            }

            targets.Add(target);
        }

        public void Connect(StorageNetworkLayer source, params StorageNetworkLayer[] targets)
        {
            for (var i = 0; i < targets.Length; i++)
            {
                Connect(source, targets[i]);
            }
        }

        public bool IsConnected(StorageNetworkLayer source, StorageNetworkLayer target)
        {
            // For a value combining Mine and Warehouse, the source list holds both, and either one
            // reaching any member of the target is enough.
            var sourceFlags = _valueToFlags[source];
            var targetFlags = _valueToFlags[target];

            for (var i = 0; i < sourceFlags.Count; i++)
            {
                if (_sourceToTargets.TryGetValue(sourceFlags[i], out var targets))
                {
                    for (var j = 0; j < targetFlags.Count; j++)
                    {
                        if (targets.Contains(targetFlags[j]))
                        {
                            return true;
                        }
                    }
                }
            }

            return false;
        }

        public bool IsConnectable(StorageNetworkLayer layer1, StorageNetworkLayer layer2)
        {
            // Checks both directions. For example, Mine links to Warehouse but not the reverse,
            // yet IsConnectable(Warehouse, Mine) is still true.
            return IsConnected(layer1, layer2) || IsConnected(layer2, layer1);
        }

        protected override void OnInitialize()
        {
            // IsConnected reads _valueToFlags, so it depends on this factory having been set here
            // first.
            _valueToFlags.ValueFactory = delegate (StorageNetworkLayer x)
            {
                return _flags.Where(y => x.HasFlag(y)).ToImmutableList();
            };

            Connect(StorageNetworkLayer.Mine, StorageNetworkLayer.ConveyorOutput, StorageNetworkLayer.FreightStation, StorageNetworkLayer.Lab, StorageNetworkLayer.Warehouse);
            Connect(StorageNetworkLayer.Warehouse, StorageNetworkLayer.ConveyorOutput, StorageNetworkLayer.FreightStation, StorageNetworkLayer.Lab);
            Connect(StorageNetworkLayer.ConveyorInput, StorageNetworkLayer.FreightStation, StorageNetworkLayer.Lab, StorageNetworkLayer.Warehouse);
            // FreightStation also links to itself, and Demand appears only as a target.
            Connect(StorageNetworkLayer.FreightStation, StorageNetworkLayer.ConveyorOutput,
                StorageNetworkLayer.Demand,
                StorageNetworkLayer.FreightStation,
                StorageNetworkLayer.Lab,
                StorageNetworkLayer.Warehouse);

            // Passenger layers form their own group, linked in both directions and with
            // PassengerStation linked to itself, with no link to the goods layers.
            Connect(StorageNetworkLayer.House, StorageNetworkLayer.PassengerStation);
            Connect(StorageNetworkLayer.PassengerStation, StorageNetworkLayer.House, StorageNetworkLayer.PassengerStation);
        }
    }
}
