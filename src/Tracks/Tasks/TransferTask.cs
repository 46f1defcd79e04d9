/*
 * Runs a vehicle's stop at a station as an unload phase followed by a load phase, in a coroutine
 * that polls every half second. The storage network calls CreateTransaction and CommitTransaction
 * while State is Unloading, and TryAcceptTransaction while it is Loading, so State decides which
 * side of a transfer this task takes. Committed prices collect in _money and counted transfers in
 * _count. At the end of each phase these become a floating money hint and, if anything moved, one
 * point of wear on each vehicle unit. State, the modes and the totals are saved, so a loaded task
 * resumes in the phase it was in.
 */
using System;
using System.Collections;
using UnityEngine;
using QuateRel.Serialization;
using QuateRel.Storages;
using QuateRel.UI;

namespace QuateRel.Tracks.Tasks
{
    [SchemaVersion(1)]
    public abstract class TransferTask : UnitsTask
    {
        /// <summary>
        /// Seconds between polls in Run, and also the pause before the first phase and after the
        /// last.
        /// </summary>
        private const float Delay = 0.5f;

        /// <summary>
        /// None skips that phase in Run. Full keeps the phase running while any target unit could
        /// still move items. Partial ends it once the storage network reports that no target unit
        /// can load or unload here.
        /// </summary>
        public TransferMode LoadMode { get; set; } = TransferMode.Full;
        public TransferMode UnloadMode { get; set; } = TransferMode.Full;
        private readonly ReusableWaitForSeconds _waitForSeconds = new ReusableWaitForSeconds();
        /// <summary>
        /// Set only by Run and OnStop, and read by the transaction methods to gate loading and
        /// unloading.
        /// </summary>
        public TransferTaskState State { get; private set; }

        /// <summary>
        /// Transfers counted in the current phase; AddWear uses it to decide whether to add wear,
        /// then resets it.
        /// </summary>
        int _count;
        /// <summary>
        /// Sum of committed unload prices not yet shown; ShowMoney displays it and clears it.
        /// </summary>
        double _money;

        protected TransferTask(VehicleStationTask parentTask) : base(parentTask)
        {
        }

        public override void CommitTransaction(VehicleUnit unit, NodeStoragePair source, NodeStoragePair target,
            IStorageTransaction transaction)
        {
            // The item is moved first; the lines below then record one item and its price on both
            // the vehicle and its station.
            StorageHelper.CommitTransaction(unit, source, target, transaction);
            _money += transaction.Price;
            _count++;
            Vehicle.ItemsTransferredCounter.Add(1);
            Vehicle.MoneyEarnedCounter.Add(transaction.Price);
            Vehicle.VehicleStation.ItemsProcessedCounter.Add(1);
            Vehicle.VehicleStation.MoneyEarnedCounter.Add(transaction.Price);
        }

        public override IStorageTransaction CreateTransaction(VehicleUnit unit, NodeStoragePair source,
            NodeStoragePair target)
        {
            // Returning null refuses the transfer. That happens unless the task is unloading, the
            // unit is a target unit and its storage produces a transaction.
            if (State != TransferTaskState.Unloading || !GetTargetUnits().Contains(unit) ||
                unit.Storage?.CreateTransaction(unit, source, target) is not { } transaction)
            {
                return null;
            }

            // The unloading time is scaled by the station's fine for this unit's offset, e.g. 1.5
            // s with a multiplier of 2 becomes 3 s.
            transaction.UnloadingTime *= Vehicle.VehicleStation.GetOperationFineMultiplier(unit.Offset);
            return transaction;
        }

        public override IStorage GetStorage(VehicleUnit unit)
        {
            // Only target units expose their storage through this task; others get null.
            return GetTargetUnits().Contains(unit) ? unit : null;
        }

        public override bool TryAcceptTransaction(VehicleUnit unit,
            NodeStoragePair source,
            NodeStoragePair target,
            IStorageTransaction transaction,
            bool preview)
        {
            // Same gate as CreateTransaction, but for the loading side; the helper decides whether
            // the unit can take the item.
            if (State == TransferTaskState.Loading &&
                GetTargetUnits().Contains(unit) &&
                StorageHelper.TryAcceptTransaction(unit, source, target, transaction, preview, out _))
            {
                transaction.LoadingTime *= Vehicle.VehicleStation.GetOperationFineMultiplier(unit.Offset);
                
                // Preview calls leave the counters unchanged. Loading adds to the item counts but
                // never to _money, which only commits fill.
                if (!preview)
                {
                    _count++;
                    Vehicle.VehicleStation.ItemsProcessedCounter.Add(1);
                }

                return true;
            }

            return false;
        }

        internal override int GetVersion()
        {
            // Built from the two modes alone, so changing either mode gives a different version
            // value.
            return HashCode.Combine(LoadMode, UnloadMode);
        }

        protected internal override void Read(StateBinaryReader reader)
        {
            base.Read(reader);
            LoadMode = (TransferMode) reader.ReadByte();
            UnloadMode = (TransferMode) reader.ReadByte();
            // Order and widths must match Write: two bytes for the modes, then an int state, a
            // double and an int.
            State = (TransferTaskState) reader.ReadInt();
            _money = reader.ReadDouble();
            // Data saved below schema version 1 has no count, so it starts at 0.
            _count = SchemaVersion<TransferTask>.AtLeast(1) ? reader.ReadInt() : 0;
        }

        protected internal override void Write(StateBinaryWriter writer)
        {
            base.Write(writer);
            writer.WriteByte((byte) LoadMode);
            writer.WriteByte((byte) UnloadMode);
            writer.WriteInt((int) State);
            writer.WriteDouble(_money);
            writer.WriteInt(_count);
        }

        protected override void CopyFrom(SubTask original)
        {
            base.CopyFrom(original);
            // Only the modes are copied; State and the running totals keep this instance's values.
            var task = (TransferTask) original;
            LoadMode = task.LoadMode;
            UnloadMode = task.UnloadMode;
        }

        protected override string GetWarningFormatString()
        {
            // Replaces the base warning text that UnitsTask.OnStart formats with the fine
            // multiplier.
            return S.VehicleLongerThanPlatform;
        }

        protected override void OnStop()
        {
            // Pending money is shown before the reset. State returns to Idle, so the next Run
            // starts again with the initial delay.
            ShowMoney();
            _money = 0;
            _count = 0;
            State = TransferTaskState.Idle;
            base.OnStop();
        }

        protected override IEnumerator Run()
        {
            // Each case jumps into the next with goto, so Run resumes at the phase State names and
            // goes on from there; Idle begins at the start.
            switch (State)
            {
                case TransferTaskState.Idle:
                    yield return _waitForSeconds.Wait(Delay);
                    goto case TransferTaskState.Unloading;

                case TransferTaskState.Unloading:
                    if (UnloadMode != TransferMode.None)
                    {
                        // State is set before polling, so transaction calls arriving during the
                        // waits are accepted.
                        State = TransferTaskState.Unloading;
                        // The do-while waits at least one delay before IsUnloading is first
                        // checked.
                        do
                        {
                            yield return _waitForSeconds.Wait(Delay);
                        } while (IsUnloading());

                        ShowMoney();
                        AddWear();
                    }

                    goto case TransferTaskState.Loading;

                case TransferTaskState.Loading:
                    if (LoadMode != TransferMode.None)
                    {
                        State = TransferTaskState.Loading;
                        do
                        {
                            yield return _waitForSeconds.Wait(Delay);
                        } while (IsLoading());

                        ShowMoney();
                        AddWear();
                    }
                    goto default;

                default:
                    // The final wait also runs when both modes are None.
                    yield return _waitForSeconds.Wait(Delay);
                    break;
            }
        }

        private void AddWear()
        {
            // Wear goes to every unit of the vehicle, not only the target units, and only after at
            // least one counted transfer.
            if (_count > 0)
            {
                var units = Vehicle.Units;
                for (int i = 0; i < units.Count; i++)
                {
                    units[i].AddWear(1);
                }

                _count = 0;
            }
        }

        /// <summary>
        /// True while any target unit is mid-transfer or can still take items. The load phase ends
        /// on the first poll where every unit fails both checks.
        /// </summary>
        bool IsLoading()
        {
            var units = GetTargetUnits();
            for (int i = 0; i < units.Count; i++)
            {
                VehicleUnit unit = units[i];
                if (LazyManager<StorageNetworkManager>.Current.IsTransfering(unit))
                {
                    return true;
                }

                // A unit without storage counts as having room. In Full mode, room alone keeps
                // loading going; in Partial mode, the network must also report that the unit can
                // load at this station.
                if ((unit.Storage == null || unit.Storage.RemainingCapacity > 0) &&
                    (LoadMode == TransferMode.Full ||
                     LazyManager<StorageNetworkManager>.Current.CanLoad(Vehicle.VehicleStation, unit)))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Mirror of IsLoading for the unload side, keyed on units that still hold items.
        /// </summary>
        bool IsUnloading()
        {
            var units = GetTargetUnits();
            for (int i = 0; i < units.Count; i++)
            {
                VehicleUnit unit = units[i];
                if (LazyManager<StorageNetworkManager>.Current.IsTransfering(unit))
                {
                    return true;
                }

                // The storage must exist and hold at least one item. Full mode waits for it to
                // empty; Partial mode asks the network whether it can still unload here.
                if (unit.Storage is {Count: not 0} &&
                    (UnloadMode == TransferMode.Full ||
                     LazyManager<StorageNetworkManager>.Current.CanUnload(Vehicle.VehicleStation, unit)))
                {
                    return true;
                }
            }

            return false;
        }

        void ShowMoney()
        {
            if (_money > 0)
            {
                // The hint appears 2 units above the first unit of the vehicle.
                FloatingHint.ShowMoneyHint(_money, Vehicle.Units[0].transform.position + new Vector3(0, 2, 0));
                _money = 0;
            }
        }
    }
}
