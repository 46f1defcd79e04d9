/*
 * Stores individual cargo objects of a single item in a list, so each cargo keeps its own route.
 * Unloading takes two steps: CreateTransaction picks a cargo and remembers its position in
 * _cargoIndex, and CommitTransaction later removes the cargo at that position. A commit must
 * therefore follow its own create, with no change to the list in between. Loading adds accepted
 * cargo, tooltips count each cargo once, and save data holds one surrogate per cargo.
 */
using System.Collections.Generic;
using UnityEngine;
using QuateRel.Serialization;
using QuateRel.Tracks;

namespace QuateRel
{
    [SchemaVersion(1)]
    public class ItemStorage : Storage
    {
        #region Fields

        private readonly List<Cargo> _cargoes = new List<Cargo>();

        /// <summary>
        /// Position chosen by the last CreateTransaction and read by CommitTransaction.
        /// </summary>
        private int _cargoIndex;

        #endregion

        #region Properties

        public override int Count => _cargoes.Count;

        public bool ForcedWithRoutes { get; set; }

        #endregion

        #region Methods

        public override void CommitTransaction(object parent, NodeStoragePair source, NodeStoragePair target, IStorageTransaction transaction)
        {
            var oldCount = Count;
            _cargoes.RemoveAt(_cargoIndex);
            OnCountChanged(oldCount, Count);
        }

        public override IStorageTransaction CreateTransaction(object parent, NodeStoragePair source, NodeStoragePair target)
        {
            // The last cargo is taken first when it has no route. Otherwise, and only when
            // unloading from a vehicle station into a virtual warehouse, the first cargo is taken
            // that has no next station, whose next station is this source, or that cannot be
            // transferred onward. Null means nothing is unloaded.
            if (Count > 0)
            {
                var cargo = _cargoes[_cargoes.Count - 1];

                if (cargo.Route == null)
                {
                    _cargoIndex = _cargoes.Count - 1;
                    return ItemTransaction.Take(cargo, 0, UnloadingTime);
                }

                if (source.Node is VehicleStation sourceStation && target.Node is VirtualWarehouse)
                {
                    for (var i = 0; i < Count; ++i)
                    {
                        cargo = _cargoes[i];

                        var nextStation = cargo.NextStation;
                        if (nextStation == null
                            || nextStation == sourceStation
                            || !CanTransfer(parent, cargo))
                        {
                            _cargoIndex = i;
                            return ItemTransaction.Take(cargo, 0, UnloadingTime);
                        }
                    }
                }
            }

            return null;
        }

        public override string GetTooltip()
        {
            if (Count == 0)
            {
                return S.StorageEmpty;
            }

            // Each cargo counts as one. The helper groups the cargo by target and source and does
            // not flag unreachable targets here.
            using var routeCountPairs = PooledList<(CargoRoute, int)>.Take();
            foreach (var cargo in _cargoes)
            {
                routeCountPairs.Add((cargo.Route, 1));
            }

            return CargoTooltipHelper.Current.Get(Item, routeCountPairs, false, out _);
        }

        /// <summary>
        /// The clone shares SharedData and keeps ForcedWithRoutes. Contents are copied only when
        /// preserveContents is set.
        /// </summary>
        public override Storage Instantiate(bool preserveContents)
        {
            var clone = new ItemStorage()
            {
                SharedData = SharedData,
                ForcedWithRoutes = ForcedWithRoutes
            };

            if (preserveContents)
            {
                clone._cargoes.AddRange(_cargoes);
            }

            return clone;
        }

        /// <summary>
        /// Throws outside 0 to Capacity. Shrinks through Pop, grows with new cargo of this item,
        /// and raises CountChanged once with the old and new counts.
        /// </summary>
        public void SetCount(int value)
        {
            if (value < 0)
            {
                throw new System.InvalidOperationException("Count < 0.");
            }

            if (value > Capacity)
            {
                throw new System.InvalidOperationException("Count > Capacity.");
            }

            if (_cargoes.Count != value)
            {
                var oldCount = _cargoes.Count;
                while (_cargoes.Count > value)
                {
                    _cargoes.Pop();
                }

                for (var i = oldCount; i < value; ++i)
                {
                    _cargoes.Add(new Cargo(Item));
                }

                OnCountChanged(oldCount, value);             
            }
        }

        /// <summary>
        /// Requires the same item instance and free room. Unrouted cargo is accepted, while routed
        /// cargo is accepted only when CanTransfer holds. In preview, only the loading time is set
        /// and nothing is added.
        /// </summary>
        public override bool TryAcceptTransaction(object parent, NodeStoragePair source, NodeStoragePair target, IStorageTransaction transaction, bool preview)
        {
            if (transaction is ItemTransaction itemTransaction)
            {
                var cargo = itemTransaction.Cargo;
                var item = itemTransaction.Item;
                var withRoutes = cargo.Route != null;
                if (ReferenceEquals(Item, item) 
                    && RemainingCapacity > 0)
                {
                    void accept()
                    {
                        transaction.LoadingTime = LoadingTime;
                        if (!preview)
                        {
                            var oldCount = Count;
                            _cargoes.Add(cargo);
                            OnCountChanged(oldCount, Count);
                        }
                    }

                    if (!withRoutes)
                    {
                        accept();
                        return true;
                    }

                    if (CanTransfer(parent, cargo))
                    {
                        accept();
                        return true;
                    }
                }
            }

            return false;
        }

        public override bool TryMoveContents(Storage targetStorage)
        {
            if (!(targetStorage is ItemStorage itemStorage))
            {
                return false;
            }

            if (!ReferenceEquals(Item, targetStorage.Item))
            {
                return false;
            }

            // Moves as many cargoes as the target has room for. Example: this storage holds 5 and
            // the target has room for 3, so 3 move and this storage reports 5 to 2.
            var count = Mathf.Min(itemStorage.RemainingCapacity, Count);
            if (count <= 0)
            {
                return false;
            }

            for (var i = 0; i < count; ++i)
            {
                itemStorage._cargoes.Add(_cargoes.Pop());
            }

            OnCountChanged(Count + count, Count);
            itemStorage.OnCountChanged(itemStorage.Count - count, itemStorage.Count);

            return true;
        }

        internal override void Read(StateBinaryReader reader)
        {
            base.Read(reader);
            var count = reader.ReadInt();
            // Newer data, or forced route data, stores one surrogate per cargo. Every surrogate is
            // read to keep the stream aligned, but those beyond Capacity are dropped. Older data
            // holds just a count, which is clamped to Capacity.
            if (SchemaVersion<ItemStorage>.AtLeast(1) || ForcedWithRoutes)
            {
                for (var i = 0; i < count; ++i)
                {
                    var cargo = reader.ReadCargoSurrogate().ToCargo();
                    if (_cargoes.Count < Capacity)
                    {
                        _cargoes.Add(cargo);
                    }
                }
            }
            else
            {
                SetCount(Mathf.Clamp(count, 0, Capacity));
            }
        }

        internal override void Write(StateBinaryWriter writer)
        {
            base.Write(writer);
            writer.WriteInt(Count);
            for (var i = 0; i < Count; ++i)
            {
                writer.WriteCargoSurrogate(_cargoes[i].ToCargoSurrogate());
            }
        }

        /// <summary>
        /// Needs a vehicle unit as parent and a cargo with a target station, then asks CargoHelper
        /// whether the vehicle can take the cargo to its next station.
        /// </summary>
        private bool CanTransfer(object parent, Cargo cargo)
        {
            return parent is VehicleUnit vehicleUnit && cargo.TargetStation != null && CargoHelper.CanTransferTo(vehicleUnit.Vehicle, cargo.NextStation, vehicleUnit);
        }

        #endregion
    }
}
