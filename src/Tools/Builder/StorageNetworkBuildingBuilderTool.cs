/*
 * Places buildings of a storage network and shows which existing ones the ghost can connect to.
 * Placing marks the ghost's siblings dirty and makes the ghost the selected building in the
 * network view, and deactivating clears that selection. Buildings whose layer can connect to the
 * ghost's layer receive default tint.
 */
using System.Collections.Generic;
using UnityEngine;
using QuateRel.Buildings;
using QuateRel.Game.UI.StorageNetworking;

namespace QuateRel.Tools.Builder
{
    public class StorageNetworkBuildingBuilderTool : BuilderTool
    {
        public override bool WhiteModeRequired => true;

        protected new StorageNetworkBuilding Ghost
        {
            get => (StorageNetworkBuilding)base.Ghost;
            set => base.Ghost = value;
        }

        protected new StorageNetworkBuildingRecipe Recipe
        {
            get => (StorageNetworkBuildingRecipe)base.Recipe;
            set => base.Recipe = value;
        }

        public StorageNetworkBuildingBuilderTool(StorageNetworkBuildingRecipe recipe)
            : base(recipe)
        {
        }

        public override bool Deactivate(bool soft)
        {
            // The selection is cleared only when the base actually deactivates.
            if (base.Deactivate(soft))
            {
                Manager<StorageNetworkVisualizationManager>.Current.Select(null);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Needs a ghost, since IsTarget reads the ghost's layer.
        /// </summary>
        protected override void GetBuildingsToSetDefaultTint(List<Building> result)
        {
            ImmutableList<StorageNetworkBuilding> all = LazyManager<StorageBuildingManager>.Current.GetAll();

            for (int i = 0; i < all.Count; i++)
            {
                StorageNetworkBuilding building = all[i];

                if (IsTarget(building))
                {
                    result.Add(building);
                }
            }
        }

        protected bool IsTarget(StorageNetworkBuilding storageBuilding)
        {
            return LazyManager<StorageNetworkLayerManager>.Current.IsConnectable(Ghost.Layer, storageBuilding.Layer);
        }

        protected override void PlaceGhost(Xyz position)
        {
            base.PlaceGhost(position);
            Ghost.MarkSiblingsDirty();
            Manager<StorageNetworkVisualizationManager>.Current.Select(null);
            Manager<StorageNetworkVisualizationManager>.Current.Select(Ghost);
        }
    }
}
