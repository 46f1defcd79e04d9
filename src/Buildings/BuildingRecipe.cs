/*
 * Describes a building together with the roads, rails, conveyors and pipes that come with it,
 * gated by a research for unlocking. Instantiate clones the building, then fetches each track
 * asset from its manager, places a clone at the recorded position and parents it to the building.
 */
using System;
using UnityEngine;
using QuateRel.Researches;
using QuateRel.Tracks.Conveyors;
using QuateRel.Tracks.Pipes;
using QuateRel.Tracks.Rails;
using QuateRel.Tracks.Roads;

namespace QuateRel.Buildings
{
    public class BuildingRecipe
    {
        private bool _hidden;
        public BuildingRecipeConveyor[] Conveyors { get; set; } = Array.Empty<BuildingRecipeConveyor>();

        public Building Building { get; set; }

        /// <summary>
        /// Hidden recipes are shown anyway while the debug setting for hidden items is on.
        /// </summary>
        public bool Hidden
        {
            get => _hidden && !DebugSettings.ShowHiddenItems;
            set => _hidden = value;
        }

        public bool IsUnlocked => ResearchHelper.IsUnlocked(Research);

        public BuildingRecipePipe[] Pipes { get; set; } = Array.Empty<BuildingRecipePipe>();

        public BuildingRecipeRail[] Rails { get; set; } = Array.Empty<BuildingRecipeRail>();

        public BuildingRecipeRoad[] Roads { get; set; } = Array.Empty<BuildingRecipeRoad>();

        public Research Research { get; set; }

        public virtual Building Instantiate()
        {
            var result = UnityEngine.Object.Instantiate(Building);
            // The clone is placed at the default position before its track children are added.
            result.Place(default, true);

            foreach (var road in Roads)
            {
                // The track's rotation is passed to GetAsset, and the child itself is then rotated
                // by Rotate0.
                var asset = LazyManager<RoadManager>.Current.GetAsset(road.AssetId, road.Rotation, road.RoadType, false);
                InstantiateChild(result, asset, BuildingRotation.Rotate0, road.Position);
            }

            foreach (var rail in Rails)
            {
                var asset = LazyManager<RailManager>.Current.GetAsset(rail.AssetId, rail.Rotation, rail.RailType, false);
                InstantiateChild(result, asset, BuildingRotation.Rotate0, rail.Position);
            }

            foreach (var conveyor in Conveyors)
            {
                var asset = LazyManager<ConveyorManager>.Current.GetAsset(conveyor.AssetId, conveyor.Rotation, conveyor.ConveyorType, false);
                var instance = InstantiateChild(result, asset, BuildingRotation.Rotate0, conveyor.Position);
                // Conveyors also carry a flip flag, which is applied after placement.
                instance.SetIsFlipped(conveyor.IsFlipped);
            }

            foreach (var pipe in Pipes)
            {
                var asset = LazyManager<PipeManager>.Current.GetAsset(pipe.AssetId, pipe.Rotation, pipe.PipeType, false);
                InstantiateChild(result, asset, BuildingRotation.Rotate0, pipe.Position);
            }

            return result;
        }

        /// <summary>
        /// Clones a child asset, rotates it and places it at the given position, then sets the
        /// given building as its parent.
        /// </summary>
        protected TBuilding InstantiateChild<TBuilding>(Building parent, TBuilding childAsset,
            BuildingRotation rotation, Xyz position) where TBuilding : Building
        {
            var result = UnityEngine.Object.Instantiate(childAsset);
            result.Rotate(rotation, true);
            result.Place(position, true);
            result.Parent = parent;
            return result;
        }
    }
}
