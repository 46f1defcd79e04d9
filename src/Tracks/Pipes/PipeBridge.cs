/*
 * A bridge track variant for pipes that adds nothing to TrackBridge.
 */
namespace QuateRel.Tracks.Pipes
{
    public class PipeBridge : TrackBridge
    {
    }
}
