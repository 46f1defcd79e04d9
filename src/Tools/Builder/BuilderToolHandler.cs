/*
 * Declares the hooks each builder handler must supply. BuilderTool calls them through its Handlers
 * list during each frame's pipeline and on building or dropping the ghost.
 */
using System.Collections.Generic;
using UnityEngine;
using QuateRel.Buildings;

namespace QuateRel.Tools.Builder
{
    public abstract class BuilderToolHandler
    {
        public abstract void BuildGhost(Building parent);

        public abstract bool CanBuild(
            Building parent,
            UniqueList<Building> whiteList,
            Dictionary<Xz, int> xzToHeight);

        public abstract void GetBuildingsToTint(List<Building> buildingsToTint);

        public abstract void GetWhiteList(UniqueList<Building> whiteList);

        public abstract void InvalidatePositions(PositionCollection heights);

        public abstract void OnBuildingGhost(Building parent);

        public abstract void OnValidated(Building parent, bool valid);

        public abstract void PlaceGhost(Building parent);

        public abstract void RemoveGhost(Building parent);

        /// <summary>
        /// Returning false makes BuilderTool reject the ghost without showing a hint of its own.
        /// </summary>
        public abstract bool ValidateGhost(
            double price,
            Vector3 hintPosition);
    }
}
