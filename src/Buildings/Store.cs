/*
 * Storage network building that serves as a sales point for a city demand. It holds nothing for
 * the network: it accepts only the demanded item and offers no cargo. It joins the Demand layer
 * only while it has a demand and its city's region is unlocked. An accepted transaction sells at
 * most one unit and adds the demand price to the transaction. The company is paid only when the
 * transaction is not a preview.
 */
using System.Collections.Generic;
using UnityEngine;
using QuateRel.Cities;
using QuateRel.Game.UI;
using QuateRel.Storages;
using QuateRel.UI;


namespace QuateRel.Buildings
{
    public class Store : StorageNetworkBuilding
    {
        #region Fields

        private CityDemand _demand;

        #endregion

        #region Properties

        public CityDemand Demand
        {
            get => _demand;
            set
            {
                // A new demand can change Layer, so this store is marked dirty first. Its rebuilt
                // sibling list then provides the siblings that are marked dirty.
                SetDemandValue(value);
                MarkSiblingsDirty();
                var siblings = GetSiblings();
                for (int i = 0; i < siblings.Count; i++)
                {
                    siblings[i].Building.MarkSiblingsDirty();
                }
            }
        }

        public Vector3 DemandIndicatorPosition => Origin + Vector3.up * 2f;

        /// <summary>
        /// Layer is None when there is no city, the region is not unlocked, or no demand is set.
        /// </summary>
        public override StorageNetworkLayer Layer
            => City != null && City.Region.State == RegionState.Unlocked && Demand != null
                ? StorageNetworkLayer.Demand
                : StorageNetworkLayer.None;

        public override WorldIndicator PrimaryIndicator => Demand?.Indicator;

        /// <summary>
        /// With a range of 0, a store becomes a sibling only through the other building's range.
        /// </summary>
        public override int Range => 0;

        /// <summary>
        /// The getter casts _sharedData and throws when it holds something other than a
        /// StoreSharedData.
        /// </summary>
        public StoreSharedData SharedData { get => (StoreSharedData)_sharedData; set { _sharedData = value; } }

        #endregion

        #region Methods

        public override void CommitTransaction(NodeStoragePair source, NodeStoragePair target,
            IStorageTransaction transaction)
        {
        }

        public override IStorageTransaction CreateTransaction(NodeStoragePair source, NodeStoragePair target) => null;

        public override void GetAcceptedItems(List<Item> result)
        {
            if (Demand != null)
            {
                result.Add(Demand.Item);
            }
        }

        public override void GetAvailableItems(List<CargoGroup> result)
        {
        }

        public override void GetStorages(List<IStorage> result)
        {
            // Listed as a storage only while a demand is set.
            if (Demand != null)
            {
                result.Add(this);
            }
        }

        public override bool TryAcceptTransaction(NodeStoragePair source, NodeStoragePair target,
            IStorageTransaction transaction, bool preview)
        {
            var priceTransaction = transaction as ItemTransaction;
            // Only an ItemTransaction for the demanded item can be accepted; any other transaction
            // is refused.
            if (priceTransaction != null && Demand != null && Demand.Item == priceTransaction.Item)
            {
                // Asks to sell at most one unit. When nothing is sold, the transaction is refused.
                int sold = Demand.SellClamped(1, preview);
                if (sold > 0)
                {
                    // Example: a Price of 5 with one unit sold adds 5 to the transaction. In a
                    // preview, the price is still added but no money is paid.
                    transaction.Price += sold * Demand.Price;
                    if (!preview)
                    {
                        QuateRel.Company.Current.AddMoney(sold * Demand.Price,
                            BudgetItem.Trade,
                            isExpense: false);
                    }
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Sets the field without the sibling dirty marking that the Demand setter performs.
        /// </summary>
        internal void SetDemandValue(CityDemand value) => _demand = value;

        protected override bool GetStorageNetworkVisualizationAllowConfigureConnection() => Demand != null;

        /// <summary>
        /// With a demand, the visualisation anchors at the demand indicator 2 units above Origin;
        /// otherwise it anchors at Center.
        /// </summary>
        protected override Vector3 GetStorageNetworkVisualizationWorldPosition()
            => Demand != null ? DemandIndicatorPosition : Center;

        #endregion
    }

}
