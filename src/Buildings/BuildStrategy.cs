/*
 * Bundles two build side effects, dust particles and plant removal, into four shared flag
 * combinations. Build runs for one cell with the building's position and that cell, so dust
 * appears only on cells at the base height, while plants are cleared from every cell it is given.
 */
using UnityEngine;
using QuateRel.Tracks.Conveyors;
using QuateRel.Tracks.Roads;

namespace QuateRel.Buildings
{
    public class BuildStrategy
    {
        private readonly bool _emitDust;
        private readonly bool _removePlants;

        /// <summary>
        /// Private, so outside code can only choose among the static instances.
        /// </summary>
        private BuildStrategy(bool removePlants, bool emitDust)
        {
            _removePlants = removePlants;
            _emitDust = emitDust;
        }

        public static BuildStrategy Default { get; set; } = new BuildStrategy(true, true);

        public static BuildStrategy DefaultWithoutDust { get; set; } = new BuildStrategy(true, false);

        public static BuildStrategy Dust { get; } = new BuildStrategy(false, true);

        public static BuildStrategy None { get; } = new BuildStrategy(false, false);

        public void Build(Xyz position, Xyz xyz)
        {
            if (xyz.Y == position.Y && _emitDust)
            {
                LazyManager<ParticleManager>.Current.EmitBuildDust(xyz);
            }

            if (_removePlants)
            {
                BuildingHelper.RemoveBuildings<Plant>(xyz);
            }
        }
    }
}
