/*
 * Storage network building in the Warehouse layer that stores items through its Storage.
 * Transactions are delegated to StorageHelper. Each accepted non-preview transaction adds one to
 * an items-stored counter. A manager person is assigned when the warehouse is built and saved
 * after the base fields. Saves older than schema version 1 carry a month-period counter, which is
 * read and discarded.
 */
using System.Collections.Generic;
using QuateRel.Serialization;
using QuateRel.Storages;

namespace QuateRel.Buildings
{
    [SchemaVersion(1)]
    public class Warehouse : StorageNetworkBuilding
    {
        #region Properties

        public TimeSpanCounterInt ItemsStoredCounter { get; } = new TimeSpanCounterInt(30);

        /// <summary>
        /// Counts as configured once it has a storage or is marked refitable.
        /// </summary>
        public bool IsConfigured => Storage != null || Refitable;

        public override StorageNetworkLayer Layer => StorageNetworkLayer.Warehouse;

        public Person Manager { get; private set; }

        #endregion

        #region Methods

        public override void CommitTransaction(NodeStoragePair source, NodeStoragePair target,
            IStorageTransaction transaction)
        {
            StorageHelper.CommitTransaction(this, source, target, transaction);
        }

        public override IStorageTransaction CreateTransaction(NodeStoragePair source, NodeStoragePair target)
        {
            // Without a storage, no transaction is created.
            if (Storage != null)
            {
                return Storage.CreateTransaction(this, source, target);
            }

            return null;
        }

        public override void GetStorages(List<IStorage> result)
        {
            // Listed as a storage when its asset defines any storages, whether or not Storage is
            // set.
            if (LazyManager<StorageManager>.Current.GetStorages(AssetId).Count > 0)
            {
                result.Add(this);
            }
        }

        public override bool TryAcceptTransaction(NodeStoragePair source, NodeStoragePair target,
            IStorageTransaction transaction, bool preview)
        {
            if (StorageHelper.TryAcceptTransaction(this, source, target, transaction, preview))
            {
                if (!preview)
                {
                    // Counts transactions, not item amounts: each accepted one adds exactly 1, and
                    // previews add nothing.
                    ItemsStoredCounter.Add(1);
                }
                return true;
            }

            return false;
        }

        protected internal override void Read(StateBinaryReader reader)
        {
            // Base fields come first, matching Write, followed by the manager and the counter.
            base.Read(reader);
            Manager = reader.ReadPerson();
            if (SchemaVersion<Warehouse>.AtLeast(1))
            {
                ItemsStoredCounter.Read(reader);
            }
            else
            {
                // For saves older than version 1, the old counter is consumed to keep the reader
                // aligned, and ItemsStoredCounter keeps its fresh state.
                new PeriodCounterInt(Period.Month).Read(reader);
            }
        }

        protected internal override void Write(StateBinaryWriter writer)
        {
            base.Write(writer);
            writer.WritePerson(Manager);
            ItemsStoredCounter.Write(writer);
        }

        protected override void OnBuilt()
        {
            base.OnBuilt();
            // A new warehouse gets a manager here; saved warehouses get theirs from Read.
            Manager = LazyManager<NamesProvider>.Current.GetPerson();
        }
        #endregion
    }
}
