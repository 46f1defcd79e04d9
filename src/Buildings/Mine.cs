using System.Collections.Generic;
using UnityEngine;
using QuateRel.Deposits;
using QuateRel.Serialization;
using QuateRel.Storages;

namespace QuateRel.Buildings
{
    /// <summary>
    /// Extracts items into its storage, one every SharedData.Duration seconds, from the deposit
    /// it stands on (or from nothing, for mines that do not require a deposit). The storage is a
    /// source on the storage network: vehicles and conveyors take items from it.
    /// </summary>
    public class Mine : StorageNetworkBuilding
    {
        private Deposit _deposit;
        private int _depositId;
        private float _elapsedTime;
        private MineState _state;

        public Deposit Deposit => _deposit;

        public bool IsEnabled { get; set; } = true;

        public override StorageNetworkLayer Layer => StorageNetworkLayer.Mine;

        public float Progress => SharedData.Duration > 0f ? Mathf.Clamp01(_elapsedTime / SharedData.Duration) : 0f;

        public TimeSpanCounterInt ResourcesMinedCounter { get; } = new TimeSpanCounterInt(30);

        public new MineSharedData SharedData
        {
            get => (MineSharedData)base.SharedData;
            set => base.SharedData = value;
        }

        public MineState State => _state;

        public Person Supervisor { get; private set; }

        public override void CommitTransaction(NodeStoragePair source, NodeStoragePair target, IStorageTransaction transaction)
        {
            StorageHelper.CommitTransaction(this, source, target, transaction);
        }

        public override IStorageTransaction CreateTransaction(NodeStoragePair source, NodeStoragePair target)
        {
            return Storage?.CreateTransaction(this, source, target);
        }

        /// <summary>
        /// True when the mine depends on a deposit and that deposit is gone or used up.
        /// </summary>
        public bool DepositIsEmpty()
        {
            return SharedData.RequiresDeposit && (_deposit == null || _deposit.Count <= 0f);
        }

        public override void GetStorages(List<IStorage> result)
        {
            if (Storage != null)
            {
                result.Add(this);
            }
        }

        /// <summary>
        /// True when a deposit covers the mine and this mine has a storage for its item.
        /// </summary>
        public bool IsOnDeposit()
        {
            var deposit = FindDeposit();
            return deposit != null && LazyManager<StorageManager>.Current.TryGetStorage(AssetId, deposit.Item, out _);
        }

        /// <summary>
        /// The save holds the buildings before the deposits, so a restored mine finds its deposit
        /// by id only once the whole save is read.
        /// </summary>
        protected override void Start()
        {
            base.Start();
            if (_depositId != 0)
            {
                _deposit = Manager<DepositManager>.Current.FindById(_depositId);
            }
        }

        protected internal override void Read(StateBinaryReader reader)
        {
            base.Read(reader);
            _depositId = reader.ReadInt();
            IsEnabled = reader.ReadBool();
            _state = (MineState)reader.ReadInt();
            _elapsedTime = reader.ReadFloat();
            Supervisor = reader.ReadPerson();
            ResourcesMinedCounter.Read(reader);
        }

        protected internal override void Write(StateBinaryWriter writer)
        {
            base.Write(writer);
            writer.WriteInt(_deposit?.Id ?? 0);
            writer.WriteBool(IsEnabled);
            writer.WriteInt((int)_state);
            writer.WriteFloat(_elapsedTime);
            writer.WritePerson(Supervisor);
            ResourcesMinedCounter.Write(writer);
        }

        /// <summary>
        /// A new mine binds to the deposit under it and gets the storage for that deposit's item
        /// (or the asset's first storage when no deposit is needed).
        /// </summary>
        protected override void OnBuilt()
        {
            base.OnBuilt();
            Supervisor = LazyManager<NamesProvider>.Current.GetPerson();

            if (SharedData.RequiresDeposit)
            {
                _deposit = FindDeposit();
            }

            if (Storage == null)
            {
                Storage storage = null;
                if (_deposit != null)
                {
                    LazyManager<StorageManager>.Current.TryGetStorage(AssetId, _deposit.Item, out storage);
                }
                else
                {
                    var storages = LazyManager<StorageManager>.Current.GetStorages(AssetId);
                    if (storages.Count > 0)
                    {
                        storage = storages[0];
                    }
                }

                if (storage != null)
                {
                    Storage = storage.Instantiate();
                }
            }
        }

        protected override void Update()
        {
            base.Update();
            if (!IsBuilt)
            {
                return;
            }

            Extract(Time.deltaTime);
        }

        private Deposit FindDeposit()
        {
            return Manager<DepositManager>.Current.Find(Center);
        }

        /// <summary>
        /// Advances the mining cycle. The item is added to the storage when a cycle ends; a full
        /// storage holds the cycle at its end until room frees up.
        /// </summary>
        private void Extract(float deltaTime)
        {
            var storage = Storage as ItemStorage;
            if (!IsEnabled || storage == null || SharedData.Duration <= 0f || DepositIsEmpty())
            {
                _state = MineState.Idle;
                return;
            }

            if (storage.Count >= storage.Capacity)
            {
                _state = MineState.WaitingForStorage;
                return;
            }

            _state = MineState.Mining;
            _elapsedTime += deltaTime;
            while (_elapsedTime >= SharedData.Duration && storage.Count < storage.Capacity)
            {
                _elapsedTime -= SharedData.Duration;
                if (_deposit != null && _deposit.Mine(1f) <= 0f)
                {
                    _elapsedTime = 0f;
                    _state = MineState.Idle;
                    return;
                }

                storage.SetCount(storage.Count + 1);
                ResourcesMinedCounter.Add(1);
            }
        }
    }
}
