namespace QuateRel.Buildings
{
    /// <summary>
    /// Shared data of a mine asset: how fast it mines, whether it must stand on a deposit, and
    /// how far apart two mines of the same asset must be.
    /// </summary>
    public class MineSharedData : BuildingSharedData
    {
        /// <summary>
        /// Seconds of world time needed to mine one item.
        /// </summary>
        public float Duration { get; set; }

        public bool RequiresDeposit { get; set; }

        public int Spacing { get; set; }
    }
}
