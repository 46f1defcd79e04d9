/*
 * Holds one cargo's item, routed flag, route index, source and target station ids and spawn time
 * as plain settable values.
 */
namespace QuateRel
{
    public struct CargoSurrogate
    {
        #region Properties

        public bool IsRouted { get; set; }

        public Item Item { get; set; }

        public int RouteIndex { get; set; }

        public int SourceStationId { get; set; }

        public float SpawnTime { get; set; }

        public int TargetStationId { get; set; }

        #endregion
    }
}
