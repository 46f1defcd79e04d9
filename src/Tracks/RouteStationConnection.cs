/*
 * A directed link to a target path node, whose length is read through a separate value object.
 */
namespace QuateRel.Tracks
{
    public class RouteStationConnection
    {
        /// <summary>
        /// Reads through on every access, so a later change to the value object's Length shows up
        /// here at once.
        /// </summary>
        public float Length => _length.Length;

        public RouteStationPathNode ToPathNode { get; set; }

        private readonly RouteStationConnectionValue _length;

        public RouteStationConnection(RouteStationConnectionValue value)
        {
            _length = value;
        }
    }

    public class RouteStationConnectionValue
    {
        public float Length { get; set; }
    }
}
