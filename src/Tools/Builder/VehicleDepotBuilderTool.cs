/*
 * Places vehicle depots and wires each depot to its tracks and to a destination location.
 * Subclasses supply the recipe tracks, the spawn and despawn connection indices, and the tracks
 * built for them. PlaceGhost looks for a dead depot location of the same vehicle type that
 * overlaps the ghost and highlights it. BuildGhost then revives that location for the depot, or
 * creates a newly named one if none was found.
 */
using QuateRel.Buildings;
using QuateRel.Tracks;

namespace QuateRel.Tools.Builder
{
    public abstract class VehicleDepotBuilderTool : BuilderTool
    {
        protected QuateRel.Tracks.VehicleDepot Ghost
        {
            get => (QuateRel.Tracks.VehicleDepot)base.Ghost;
            set => base.Ghost = value;
        }

        protected VehicleDepotBuilderTool(BuildingRecipe recipe)
            : base(recipe)
        {
        }

        protected override void BuildGhost()
        {
            // Connections come from each recipe's track at the given index; if several tracks
            // carry an index, the last one in recipe order wins.
            foreach (BuildingRecipeTrack trackRecipe in GetRecipes())
            {
                int? spawnConnectionIndex = GetSpawnConnectionIndex(trackRecipe);

                if (spawnConnectionIndex.HasValue)
                {
                    Ghost.SpawnConnection = GetTrack(trackRecipe).GetConnection(spawnConnectionIndex.Value);
                }

                int? despawnConnectionIndex = GetDespawnConnectionIndex(trackRecipe);

                if (despawnConnectionIndex.HasValue)
                {
                    Ghost.DespawnConnection = GetTrack(trackRecipe).GetConnection(despawnConnectionIndex.Value);
                }
            }

            base.BuildGhost();

            if (_location != null)
            {
                // The dead location found by PlaceGhost is revived for the depot, and its
                // highlight is turned off.
                LazyManager<VehicleDestinationLocationManager>.Current.Resurrect(_location, Ghost);
                Ghost.SetLocation(_location);
                _location.Indicator.Highlight = false;
            }
            else
            {
                string name = LazyManager<VehicleDestinationLocationManager>.Current.GetNextName(Ghost);
                VehicleDepotLocation location = LazyManager<VehicleDestinationLocationManager>.Current.CreateLocation(Ghost, name);
                Ghost.SetLocation(location);
            }
        }

        protected override void PlaceGhost(Xyz position)
        {
            base.PlaceGhost(position);

            // The previous find loses its highlight before the next search, so this tool
            // highlights at most one location.
            if (_location != null)
            {
                _location.Indicator.Highlight = false;
                _location = null;
            }

            VehicleDepotLocation location = LazyManager<VehicleDestinationLocationManager>.Current.FindOverlappingDeadLocation<VehicleDepotLocation>(Ghost, Ghost.VehicleType);

            if (location != null)
            {
                location.Indicator.Highlight = true;
                _location = location;
            }
        }

        protected abstract int? GetDespawnConnectionIndex(BuildingRecipeTrack trackRecipe);

        protected abstract BuildingRecipeTrack[] GetRecipes();

        protected abstract int? GetSpawnConnectionIndex(BuildingRecipeTrack trackRecipe);

        protected abstract Track GetTrack(BuildingRecipeTrack trackRecipe);

        /// <summary>
        /// Dead location found by the latest PlaceGhost, or null.
        /// </summary>
        private QuateRel.Tracks.VehicleDepotLocation _location;
    }
}
