namespace QuateRel.Buildings
{
    /// <summary>
    /// Shared data of a plant (tree, bush) asset: its size range and how fast it grows after being
    /// planted.
    /// </summary>
    public class PlantSharedData : BuildingSharedData
    {
        /// <summary>
        /// Fraction of the remaining growth covered per second.
        /// </summary>
        public float GrowSpeed { get; set; }

        public float MaxScale { get; set; }

        public float MinScale { get; set; }
    }
}
