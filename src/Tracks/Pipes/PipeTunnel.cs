using QuateRel;

namespace QuateRel.Tracks.Pipes
{
    /// <summary>
    /// Represents the <see cref="Pipe" /> tunnel.
    /// </summary>
    public class PipeTunnel : TrackTunnel { }
}
