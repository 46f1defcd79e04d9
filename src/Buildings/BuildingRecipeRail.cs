/*
 * Recipe rail entry with its rail type and a flag for disallowing signals.
 */
using QuateRel.Tracks.Rails;

namespace QuateRel.Buildings
{
    public class BuildingRecipeRail : BuildingRecipeTrack
    {
        public RailType RailType { get; set; }

        public bool DisallowSignals { get; set; }
    }
}
