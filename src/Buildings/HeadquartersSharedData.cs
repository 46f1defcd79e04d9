using System.Collections.Generic;

namespace QuateRel.Buildings
{
    /// <summary>
    /// Shared data of a headquarters asset: one entry per level, the first being the level it is
    /// built at.
    /// </summary>
    public class HeadquartersSharedData : BuildingSharedData
    {
        public List<HeadquartersLevel> Levels { get; } = new List<HeadquartersLevel>();
    }
}
